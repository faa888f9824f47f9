using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Specifies a page base type for the assembly, optionally for a named page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorPageBaseTypeAttribute : Attribute
    {
        /// <summary>
        /// This overload leaves PageName null, so the base type is not tied to a page.
        /// </summary>
        public RazorPageBaseTypeAttribute([NotNull] string baseType)
        {
            BaseType = baseType;
        }

        /// <summary>
        /// AllowMultiple lets an assembly carry one of these per page name.
        /// </summary>
        public RazorPageBaseTypeAttribute([NotNull] string baseType, string pageName)
        {
            BaseType = baseType;
            PageName = pageName;
        }

        [NotNull] public string BaseType { get; }

        [CanBeNull] public string PageName { get; }
    }
}
