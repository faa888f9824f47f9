// Stand-in for MethodTimer's [Time]: marks classes and methods to be timed; no build step weaves the
// timing in here, so it only marks them.
using System;

namespace MethodTimer
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class TimeAttribute : Attribute
    {
        public TimeAttribute()
        {
        }

        public TimeAttribute(string message) => Message = message;

        public string Message { get; }
    }
}
