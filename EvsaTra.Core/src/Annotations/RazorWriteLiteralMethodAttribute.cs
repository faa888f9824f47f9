using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that a method writes raw text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorWriteLiteralMethodAttribute : Attribute
    {
        /// <summary>
        /// Carries no data; may be applied only once to a method.
        /// </summary>
        public RazorWriteLiteralMethodAttribute()
        {
        }
    }
}
