/*
 * Holds a user's editable profile fields. Every setter follows the same pattern: it returns early
 * when the new value equals the current one, and otherwise stores it, sets IsChanged to true and
 * raises PropertyChanged for that property. Nothing in this class sets IsChanged back to false.
 */
using EvsaTra.Models;
using System;
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.User
{
    public class UserInfoModel : EditableAndValidatableBase
    {
        private string profilePictureSource;
        public string ProfilePictureSource
        {
            get => profilePictureSource;
            set
            {
                // Strings compare ordinally, so a change in case alone counts as an edit, and null
                // and an empty string are different values.
                if (string.Equals(profilePictureSource, value, StringComparison.Ordinal))
                    return;

                profilePictureSource = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private string lastName;
        public string LastName
        {
            get => lastName;
            set
            {
                if (string.Equals(lastName, value, StringComparison.Ordinal))
                    return;

                lastName = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private string firstName;
        public string FirstName
        {
            get => firstName;
            set
            {
                if (string.Equals(firstName, value, StringComparison.Ordinal))
                    return;

                firstName = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private string email;
        public string Email
        {
            get => email;
            set
            {
                if (string.Equals(email, value, StringComparison.Ordinal))
                    return;

                email = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }



        private string userName;
        public string UserName
        {
            get => userName;
            set
            {
                if (string.Equals(userName, value, StringComparison.Ordinal))
                    return;

                userName = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private DateTime birthDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
        public DateTime BirthDate
        {
            get => birthDate;
            set
            {
                // DateTime.Equals compares ticks only, so assigning the same moment with a
                // different Kind is treated as no change.
                if (DateTime.Equals(birthDate, value))
                    return;

                birthDate = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A plain number with no range check here; any int is accepted.
        /// </summary>
        private int gender;
        public int Gender
        {
            get => gender;
            set
            {
                if (gender == value)
                    return;
                gender = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts at 0; RegisterViewModel starts new registrations at 75.
        /// </summary>
        private int weight;
        public int Weight
        {
            get => weight;
            set
            {
                if (weight == value)
                    return;

                weight = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The only field stored as a double, so it can hold fractional values.
        /// </summary>
        private double? size;
        public double? Size
        {
            get => size;
            set
            {
                // Nullable.Equals treats two nulls as equal and null versus any number as
                // different, so clearing a value counts as a change.
                if (Nullable.Equals(Size, value))
                    return;

                size = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private int? maxHeartRate;
        public int? MaxHeartRate
        {
            get => maxHeartRate;
            set
            {
                // The lifted == on int? gives true for null == null and false for null == 5, so
                // assigning null twice raises only once.
                if (MaxHeartRate == value)
                    return;

                maxHeartRate = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private int? inseamLength;
        public int? InseamLength
        {
            get => inseamLength;
            set
            {
                if (InseamLength == value)
                    return;

                inseamLength = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// FTP, VO2 and IAS follow the same nullable pattern as MaxHeartRate and start as null.
        /// </summary>
        private int? ftp;
        public int? FTP
        {
            get => ftp;
            set
            {
                if (FTP == value)
                    return;

                ftp = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private int? vo2;
        public int? VO2
        {
            get => vo2;
            set
            {
                if (VO2 == value)
                    return;

                vo2 = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        private int? ias;
        public int? IAS
        {
            get => ias;
            set
            {
                if (IAS == value)
                    return;

                ias = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }
    }
}
