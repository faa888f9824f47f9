/*
 * Requires both the user name or email and the password to be non-empty before a login model
 * passes validation.
 */
using FluentValidation;
using FluentValidation.Results;
using EvsaTra.Resources;
using EvsaTra.ViewModels.Startup;
using ZiP.Logging;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Validators
{
    public class UserLoginValidator : AbstractValidator<UserLoginModel>
    {
        [Preserve]
        public UserLoginValidator()
        {
            // WithName substitutes the localized resource text for the property name in error
            // messages, and the lambda reads it each time a message is built.
            RuleFor(x => x.UserNameOrEmail)
                .NotEmpty()
                .WithName(x => AppResources.UserEmail);

            RuleFor(x => x.Password)
                .NotEmpty()
                .WithName(x => AppResources.UserPassword);
        }
    }
}
