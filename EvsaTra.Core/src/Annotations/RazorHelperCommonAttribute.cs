using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Indicates that a method is a Razor HTML helper.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RazorHelperCommonAttribute : Attribute
    {
        /// <summary>
        /// Carries no data; AllowMultiple defaults to false, so once per method.
        /// </summary>
        public RazorHelperCommonAttribute()
        {
        }
    }
}
