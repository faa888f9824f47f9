using System;
using FluentValidation;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.ViewModels.User;

namespace EvsaTra.Validators
{
    /// <summary>
    /// Second registration step: the profile data of the complete-registration page.
    /// </summary>
    public class UserRegisterDetailsValidator : AbstractValidator<UserRegisterModel>
    {
        [Preserve]
        public UserRegisterDetailsValidator()
        {
            RuleFor(x => x.FirstName).NotEmpty().WithName(x => AppResources.UserFirstName);
            RuleFor(x => x.LastName).NotEmpty().WithName(x => AppResources.UserLastName);
            RuleFor(x => x.BirthDate).LessThan(x => DateTime.Today).WithName(x => AppResources.UserBirthDate);
            // the gender picker offers male (0) and female (1)
            RuleFor(x => x.Gender).InclusiveBetween(0, 1).WithName(x => AppResources.UserGender);
            RuleFor(x => x.Weight).GreaterThan(0).WithName(x => AppResources.UserBodyWeight);
        }
    }
}
