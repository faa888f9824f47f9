using System;

namespace EvsaTra.Core.Annotations
{
    /// <summary>
    /// Razor attribute. Specifies a Razor directive name for the assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class RazorDirectiveAttribute : Attribute
    {
        /// <summary>
        /// Stores the argument without a null check; NotNull only states the expectation.
        /// </summary>
        public RazorDirectiveAttribute([NotNull] string directive)
        {
            Directive = directive;
        }

        [NotNull] public string Directive { get; }
    }
}
