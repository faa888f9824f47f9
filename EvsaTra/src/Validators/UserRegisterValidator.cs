/*
 * Validates the registration credentials: the email must be non-empty and have the form of an
 * address, and the password only has to be non-empty; messages use localized field names.
 */
using FluentValidation;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.ViewModels.User;

namespace EvsaTra.Validators
{
    /// <summary>
    /// First registration step: the credentials.
    /// </summary>
    public class UserRegisterValidator : AbstractValidator<UserRegisterModel>
    {
        [Preserve]
        public UserRegisterValidator()
        {
            RuleFor(x => x.Email)
                .NotEmpty()
                .EmailAddress()
                .WithName(x => AppResources.UserEmail);

            RuleFor(x => x.Password)
                .NotEmpty()
                .WithName(x => AppResources.UserPassword);
        }
    }
}
