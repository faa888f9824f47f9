using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that a property refers to a Razor layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RazorLayoutAttribute : Attribute
    {
        /// <summary>
        /// Carries no data; AllowMultiple defaults to false, so once per property.
        /// </summary>
        public RazorLayoutAttribute()
        {
        }
    }
}
