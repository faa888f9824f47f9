/*
 * Registration input: names, email, password with confirmation, birth date, gender and weight.
 */
using System;

namespace SportPortal.Core.User
{
    /// <summary>
    /// Male is zero, so an unset Gender reads as Male; Undefined must be set explicitly.
    /// </summary>
    public enum Gender
    {
        Male,
        Female,
        Undefined
    }

    public interface IRegisterModel
    {
        string Firstname { get; set; }
        string Lastname { get; set; }
        string Email { get; set; }
        string Password { get; set; }
        string ConfirmPassword { get; set; }
        DateTime BirthDate { get; set; }
        Gender Gender { get; set; }
        int Weight { get; set; }
    }
}
