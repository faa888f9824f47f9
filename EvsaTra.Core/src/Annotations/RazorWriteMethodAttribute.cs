using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that a method writes text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteMethodAttribute : Attribute
    {
        /// <summary>
        /// Carries no data; may be applied only once to a method.
        /// </summary>
        public RazorWriteMethodAttribute()
        {
        }
    }
}
