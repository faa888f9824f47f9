/*
 * FluentValidation rules for the user profile form; each rule labels its field with a localized
 * resource string, so error messages show the translated name.
 */
using System;
using FluentValidation;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.Resources;

namespace EvsaTra.Validators
{
    public class UserProfileValidator : AbstractValidator<UserProfileModel>
    {
        [Preserve]
        public UserProfileValidator()
        {
            RuleFor(x => x.FirstName).NotEmpty().WithName(x => AppResources.UserFirstName);
            RuleFor(x => x.LastName).NotEmpty().WithName(x => AppResources.UserLastName);
            RuleFor(x => x.Email).NotEmpty().EmailAddress().WithName(x => AppResources.UserEmail);
            // The birth date must be strictly before today, so today's date fails.
            RuleFor(x => x.BirthDate).LessThan(x => DateTime.Today).WithName(x => AppResources.UserBirthDate);
            // Only 0 or 1 passes; any other integer fails.
            RuleFor(x => x.Gender).InclusiveBetween(0, 1).WithName(x => AppResources.UserGender);
            // Weight, like the body and performance values below, must be strictly greater than
            // zero, so an entered 0 fails.
            RuleFor(x => x.Weight).GreaterThan(0).WithName(x => AppResources.UserBodyWeight);
            // the optional body data must be positive once entered
            RuleFor(x => x.Size).GreaterThan(0).WithName(x => AppResources.UserBodySize);
            RuleFor(x => x.InseamLength).GreaterThan(0).WithName(x => AppResources.InseamLength);
            RuleFor(x => x.MaxHeartRate).GreaterThan(0).WithName(x => AppResources.UserMaxHeartRate);
            RuleFor(x => x.FTP).GreaterThan(0).WithName(x => AppResources.UserFTP);
            RuleFor(x => x.VO2).GreaterThan(0).WithName(x => AppResources.UserVO2);
            RuleFor(x => x.IAS).GreaterThan(0).WithName(x => AppResources.UserIAS);
        }
    }
}
