/*
 * Extends the user info model with an email-confirmed flag and a base64 picture string. Each
 * setter ignores a value equal to the current one; otherwise it stores the value, sets the
 * inherited IsChanged flag and raises PropertyChanged.
 */
using System;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.ViewModels.User;

namespace EvsaTra.Models
{
    /// <summary>
    /// Defines the <see cref="UserProfileModel" />
    /// </summary>
    public class UserProfileModel : UserInfoModel
    {
        #region Fields

        /// <summary>
        /// Defines the emailConfirmed
        /// </summary>
        private bool emailConfirmed;

        /// <summary>
        /// Defines the pictureContentBase64
        /// </summary>
        private string pictureContentBase64;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the EmailConfirmed.
        /// </summary>
        public bool EmailConfirmed
        {
            get => emailConfirmed;

            set
            {
                if (emailConfirmed == value)
                {
                    return;
                }

                emailConfirmed = value;
                // IsChanged is set before the notification, so a handler reacting to the change
                // already sees it set.
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        public string PictureContentBase64
        {
            get => pictureContentBase64;
            set
            {
                // The ordinal comparison matches exact characters, and two nulls count as equal,
                // so repeated nulls cause no notification.
                if (string.Equals(pictureContentBase64, value, StringComparison.Ordinal))
                {
                    return;
                }

                pictureContentBase64 = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
