/*
 * Drives the registration screen. On first appearance it creates an editable UserRegisterModel,
 * forwards that model's property changes as changes of UserRegister, and enables CompleteCommand
 * only while the model is changed and no request is running. Completing runs two validators, maps
 * the model to a DTO, registers through the client, then logs in with the same credentials; if
 * both succeed it refreshes app state and replaces the main page. IsBusy covers the whole request
 * and is cleared in a finally block, so the command can run again after a failure.
 */
using AutoMapper;
using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using FluentValidation.Results;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.ViewModels.Base;
using EvsaTra.ViewModels.User;
using EvsaTra.Validators;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.ViewModels.Startup
{
    public class RegisterViewModel : EvsaTraViewModelBase
    {
        private readonly IAuthService authService;
        private readonly UserRegisterValidator userRegisterValidator;
        private readonly UserRegisterDetailsValidator userRegisterDetailsValidator;
        private readonly IUserDialogs dialogs;
        private readonly IEvsaTraClient client;
        private readonly Func<IMapper> mapperFunc;
        private UserRegisterModel userRegister;

        [Preserve]
		public RegisterViewModel(
            IAuthService authService, 
            UserRegisterValidator userRegisterValidator, 
            UserRegisterDetailsValidator userRegisterDetailsValidator,
			IUserDialogs dialogs, 
            IEvsaTraClient client, 
            Func<IMapper> mapperFunc,
			ILoggerFactory loggerFactory, IMessagingCenter messagingCenter,
			SynchronizationContextScheduler synchronizationContextScheduler) : base(loggerFactory)
        {
            this.authService = authService;
            this.userRegisterValidator = userRegisterValidator;
            this.userRegisterDetailsValidator = userRegisterDetailsValidator;
            this.dialogs = dialogs;
            this.client = client;
            this.mapperFunc = mapperFunc;
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old model to the new one, so only the
        /// current model's edits are forwarded, then re-raises CompleteCommand so its can-execute
        /// state is read again.
        /// </summary>
        public UserRegisterModel UserRegister
        {
            get => userRegister;
            set
            {
                if (!Equals(userRegister, value))
                {
                    if (userRegister != null)
                    {
                        userRegister.PropertyChanged -= OnUserRegisterPropertyChanged;
                    }
                    if (value != null)
                    {
                        value.PropertyChanged += OnUserRegisterPropertyChanged;
                    }
                    userRegister = value;
                    RaisePropertyChanged(nameof(CompleteCommand));
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand OpenTermsOfServiceCommand => CreateCommand(() =>
        {
            Launcher.TryOpenAsync("https://www.fitness-portal.example/Terms");
        });
        public ICommand OpenPrivacyPolicyCommand => CreateCommand(() =>
        {
            Launcher.TryOpenAsync("https://www.fitness-portal.example/Privacy");
        });

        [CommandDependsOn(nameof(UserRegister), nameof(IsBusy))]
        public ICommand CompleteCommand => CreateCommand(async () =>
        {
            await OnCompleteAsync();
        }, () =>
        {
            // Example: a model edited once (IsChanged true) with IsBusy false enables the command;
            // a null model or a running request disables it.
            return (UserRegister?.IsChanged == true && !IsBusy);
        });

        public ICommand ToggleMoreCommand => CreateCommand(() => MoreToggled = !MoreToggled);

        private bool moreToggled;
        public bool MoreToggled
        {
            get => moreToggled;
            set
            {
                if (moreToggled == value)
                    return;

                moreToggled = value;
                RaisePropertyChanged(nameof(ToggleMoreCommand));
                RaisePropertyChanged();
            }
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);
            // A model is only created when none exists, so entries survive the page appearing
            // again; after a successful registration UserRegister is already a new model and is
            // not recreated here.
            if (UserRegister == null)
            {
                // The initializer runs before the model is assigned, so moving Weight from 0 to 75
                // marks it changed without reaching OnUserRegisterPropertyChanged.
                UserRegister = new UserRegisterModel()
                {
                    Weight = 75,
                };

                UserRegister.Edit();
            }
        }

        /// <summary>
        /// Re-raises UserRegister for edits inside the model; CompleteCommand lists UserRegister in
        /// its CommandDependsOn attribute.
        /// </summary>
        private void OnUserRegisterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(UserRegister));
        }

        /// <summary>
        /// Runs only userRegisterValidator, unlike OnCompleteAsync, which also runs the details
        /// validator; a null result counts as invalid.
        /// </summary>
        public bool ValidateFirstStep()
        {
            var result = Validate(UserRegister, userRegisterValidator);
            return result?.IsValid == true;
        }

        private async Task OnCompleteAsync()
        {
            var validation = await ValidateAsync(UserRegister, userRegisterValidator, userRegisterDetailsValidator);
            // A null result from either validator fails the check the same way an invalid one
            // does.
            if (validation.Primary?.IsValid != true || validation.Secondary?.IsValid != true)
            {
                Snackbar.ShowError(string.Format(AppResources.CommonInvalidOrIncompleteError, AppResources.Registration));
                return;
            }

            IProgressDialog dlg = null;
            // Both flags start false and are set only from awaited results, so an exception leaves
            // them at the last step reached: failing before RegisterAsync returns reports a
            // registration failure, and failing during login reports a login error.
            bool registrationOk = false, loginOk = false;
            try
            {
                IsBusy = true;
                dlg = dialogs.Loading(text: AppResources.RegistrationLoading);
                var dto = mapperFunc().Map<UserRegisterDto>(UserRegister);
                registrationOk = await client.RegisterAsync(dto);
                if (registrationOk)
                {
                    // The email is trimmed for login, but the password is passed exactly as
                    // entered.
                    loginOk = await authService.LoginAsync(UserRegister.Email.Trim(), UserRegister.Password);
                    if (loginOk)
                    {
                        await AppStateService.RefreshAsync(true);
                        // Replacing MainPage is UI work, so it is marshalled to the main thread.
                        await Device.InvokeOnMainThreadAsync(() =>
                        {
                            Application.Current.MainPage = new AppShell();
                        });
						// Replaces the form with a new model, so the entered values, including the
						// password, no longer sit on this view model.
						UserRegister = new UserRegisterModel();
					}
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error registering");
            }
            finally
            {
                // Runs on success and on exceptions alike; the null checks cover a failure before
                // the dialog was created, and clearing IsBusy re-enables CompleteCommand.
                dlg?.Hide();
                dlg?.Dispose();
                IsBusy = false;
            }

            if (!registrationOk)
            {
                Snackbar.ShowError(AppResources.RegistrationFailed);
            }
            else if (!loginOk)
            {
                Snackbar.ShowError(AppResources.LoginError);
            }

		}

	}
}
