/*
 * Rejects a field test create model unless its model name, model year, manufacturer and test name
 * are all non-empty before the test is created.
 */
using FluentValidation;
using FluentValidation.Results;
using EvsaTra.Resources;
using EvsaTra.ViewModels.FieldTesting;
using ZiP.Logging;

namespace EvsaTra.Validators
{
    public class CreateFieldTestValidator : AbstractValidator<FieldTestCreateModel>
    {
        public CreateFieldTestValidator()
        {
            RuleFor(x => x.ModelName).NotEmpty();
            RuleFor(x => x.ModelYear).NotEmpty();
            RuleFor(x => x.Manufacturer).NotEmpty();
            RuleFor(x => x.TestName).NotEmpty();
        }
    }
}
