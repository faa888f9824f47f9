using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that a parameter value is written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RazorWriteMethodParameterAttribute : Attribute
    {
        /// <summary>
        /// Carries no data; may be applied only once per parameter.
        /// </summary>
        public RazorWriteMethodParameterAttribute()
        {
        }
    }
}
