/*
 * Pairs two FluentValidation results, primary and secondary, in one read-only object; each is
 * stored exactly as passed in.
 */
using FluentValidation.Results;

namespace EvsaTra.ViewModels.Startup
{
    public class CombinedValidationResult
    {
        public CombinedValidationResult(ValidationResult primary, ValidationResult secondary)
        {
            Primary = primary;
            Secondary = secondary;
        }

        public ValidationResult Primary { get; }
        public ValidationResult Secondary { get; }
    }
}
