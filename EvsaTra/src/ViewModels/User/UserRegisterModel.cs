/*
 * Extends the profile fields with a password that uses the same ordinal, change-marking setter, so
 * RegisterViewModel can log in with it after registering.
 */
namespace EvsaTra.ViewModels.User
{
    public class UserRegisterModel : UserInfoModel
    {
        private string password;
        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, System.StringComparison.Ordinal))
                    return;

                password = value;
                IsChanged = true;
                OnPropertyChanged();
            }
        }
    }
}
