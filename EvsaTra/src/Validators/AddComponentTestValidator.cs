/*
 * Rejects a component test create model unless its model name, model year, manufacturer and
 * component type are all non-empty; a failed rule makes the validation result invalid.
 */
using FluentValidation;
using FluentValidation.Results;
using EvsaTra.Resources;
using EvsaTra.ViewModels.FieldTesting;
using ZiP.Logging;

namespace EvsaTra.Validators
{
    public class AddComponentTestValidator : AbstractValidator<ComponentTestCreateModel>
    {
        public AddComponentTestValidator()
        {
            // NotEmpty fails on null, empty or whitespace strings, and on a value type's default
            // value.
            RuleFor(x => x.ModelName).NotEmpty();
            RuleFor(x => x.ModelYear).NotEmpty();
            RuleFor(x => x.Manufacturer).NotEmpty();
            RuleFor(x => x.ComponentType).NotEmpty();
        }
    }
}
