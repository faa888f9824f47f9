/*
 * Drives a login screen through an editable model of user name or email and password. On each
 * appearance without a model, a fresh one is built and its email is prefilled from app state, with
 * the profile picture when one is known. Each model change is forwarded as a Login change, which
 * LoginCommand lists as a dependency along with IsLoggedIn and IsBusy. LoginAsync validates the
 * model, calls the auth service, refreshes app state, then swaps the main page or closes the
 * modal. It clears the model only after a successful login.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FluentValidation;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Common;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.ViewModels.Base;
using EvsaTra.Validators;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZiP.App.Mvvm.Input;
using ZiP.App.Mvvm.Input.Interfaces;
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.Startup
{
    public class UserLoginModel : EditableAndValidatableBase
    {
        private string userNameOrEmail;
        private string password;

        public string UserNameOrEmail
        {
            get => userNameOrEmail;
            set
            {
                // The ordinal equality check means IsChanged is set only on a real change, and
                // IsChanged gates LoginCommand.
                if (string.Equals(userNameOrEmail, value, StringComparison.Ordinal)) return;
                userNameOrEmail = value;
                IsChanged = true;
                OnPropertyChanged(nameof(UserNameOrEmail));
            }
        }

        public string Password
        {
            get => password;
            set
            {
                if (string.Equals(password, value, StringComparison.Ordinal)) return;
                password = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Password));
            }
        }
    }
    
    public class LoginViewModel : EvsaTraViewModelBase
    {
        private readonly UserLoginValidator userLoginValidator;
        private UserLoginModel login;
        private ImageSource profileImage;
        private bool isLoggedIn;
        private bool isModalPrompt;

        [Preserve]
        public LoginViewModel(
            UserLoginValidator userLoginValidator,
            ILoggerFactory loggerFactory,
            IKeyboardHelper keyboard) : base(loggerFactory)
        {
            this.userLoginValidator = userLoginValidator;
            Keyboard = keyboard;
        }

        public ImageSource ProfileImage
        {
            get => profileImage;
            private set
            {
                if (Equals(profileImage, value)) return;
                profileImage = value;
                RaisePropertyChanged(nameof(ProfileImage));
            }
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);
            NetworkStatusService.NotifyIfNoInternetConnectionAvailable();

            // Login is null on the first appearance and after a successful login. After a failed
            // attempt the typed entries survive re-appearing.
            if (Login == null)
            {
                Login = new UserLoginModel();
                if (AppStateService.AppState?.UserInfo != null)
                {
                    if (AppStateService?.AppState?.ProfilePictureUri != null)
                        ProfileImage = ImageSource.FromUri(AppStateService.AppState.ProfilePictureUri);
                    Login.UserNameOrEmail = AppStateService.AppState.UserInfo.Email;
                }

                Login.Edit();
            }
        }

        public bool IsModalPrompt
        {
            get => isModalPrompt;
            set
            {
                if (isModalPrompt == value) return;
                isModalPrompt = value;
                RaisePropertyChanged(nameof(IsModalPrompt));
            }
        }

        public UserLoginModel Login
        {
            get => login;
            set
            {
                // The handler moves from the old model to the new one, so a replaced model no
                // longer raises Login changes.
                if (!Equals(login, value))
                {
                    if (login != null)
                        login.PropertyChanged -= OnUserLoginPropertyChanged;
                    if (value != null)
                        value.PropertyChanged += OnUserLoginPropertyChanged;

                    login = value;

                    RaisePropertyChanged(nameof(LoginCommand));
                    RaisePropertyChanged(nameof(Login));
                }
            }
        }

        /// <summary>
        /// Any field change in the model is re-raised as a Login change, so LoginCommand's
        /// can-execute is checked again on each keystroke.
        /// </summary>
        private void OnUserLoginPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Login));
        }

        [CommandDependsOn(nameof(Login), nameof(IsLoggedIn), nameof(IsBusy))]
        public IAsyncCommand LoginCommand =>
            CreateAsyncCancellationCommand(LoginAsync, () => Login != null && Login.IsChanged && !IsLoggedIn && !IsBusy);
        
        public bool IsLoggedIn
        {
            get => isLoggedIn;
            set
            {
                if (isLoggedIn == value) return;
                isLoggedIn = value;
                // refresh login button
                RaisePropertyChanged(nameof(LoginCommand));
                RaisePropertyChanged(nameof(IsLoggedIn));
            }
        }
        
        public IKeyboardHelper Keyboard { get; }

        private async Task LoginAsync(CancellationToken ct)
        {
            var success = false;
            var credentialsResult = await ValidateAsync(Login, userLoginValidator, ct);

            // A null validation result is treated as invalid.
            if (!(credentialsResult?.IsValid ?? false))
            {
                Snackbar.ShowError(string.Format(AppResources.IncompletePluralError, AppResources.Credentials));
                return;
            }

            var dlg = default(IProgressDialog);
            try
            {
                IsBusy = true;
                dlg = Dialogs.Loading(AppResources.LoginLoading);
                // Only the user name is trimmed; the password is sent exactly as typed.
                success = await AuthService.LoginAsync(Login.UserNameOrEmail.Trim(), Login.Password, ct);
                if (success)
                {
                    await AppStateService.RefreshAsync(true);
                    Logger.LogDebug("Login succeeded");

                    // Navigation runs on the main thread. A login shown as a modal prompt pops
                    // back to the caller instead of replacing the shell.
                    await Device.InvokeOnMainThreadAsync(async () =>
                    {
                        if (!IsModalPrompt)
                            Application.Current.MainPage = new AppShell();
                        else
                            await Application.Current.NavigationProxy.PopModalAsync(true);
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception, cancellation included, is only logged here. success stays false,
                // so the error snackbar below is shown.
                Logger.LogDebug(ex, "Login failed");
            }
            finally
            {
                // The model is dropped only on success, so the next appearance builds a fresh one.
                // On failure the entered values stay for a retry.
                if (success) Login = null;
                IsLoggedIn = success;
                IsBusy = false;
                // dlg is still null if the failure came before Dialogs.Loading returned.
                dlg?.Hide();
                dlg?.Dispose();
            }

            // Reached both when the service returns false and after a caught exception.
            if (!IsLoggedIn)
            {
                Snackbar.ShowError(AppResources.LoginError);
                Logger.LogInformation("Login failed");
            }
        }
    }
}
