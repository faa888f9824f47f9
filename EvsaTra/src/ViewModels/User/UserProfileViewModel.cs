/*
 * Backs the profile screen. It maps the user info held in AppStateService into an editable
 * UserProfileModel and lets the user change the picture, save, reload, go back or delete the
 * account. Profile's property changes are forwarded as changes of Profile, so SaveCommand, which
 * depends on Profile, re-checks IsChanged after each edit. Saving validates, sends a mapped DTO,
 * then commits the model and reopens it for editing. The isCapturing flag links
 * OnChangePictureAsync to OnAppearingAsync, so appearing again during a pick does not replace the
 * profile.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Base;
using EvsaTra.ViewModels.Settings;
using EvsaTra.Validators;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using FluentValidation.Results;
using GalaSoft.MvvmLight;
using Xamarin.Forms;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.ViewModels.User
{
    public class UserProfileViewModel : EvsaTraViewModelBase
    {
        private readonly UserProfileValidator userProfileValidator;
        private bool isCapturing;
        private UserProfileModel profile;

        [Preserve]
        public UserProfileViewModel(UserProfileValidator userProfileValidator, ILoggerFactory loggerFactory) : base(loggerFactory)
        {
            this.userProfileValidator = userProfileValidator;
            RefreshCommand = new Xamarin.Forms.Command(async () => await ReloadProfile());
        }

        public ICommand ShowMoreCommand => CreateCommand(() => MoreTapped = !MoreTapped);

        /// <summary>
        /// Opens an action for selecting/taking a picture
        /// </summary>
        public ICommand ChangePictureCommand => CreateAsyncCommand(OnChangePictureAsync, () => MediaService.IsAvailable);

        public ICommand BackCommand => CreateCommand(async () =>
        {
            // Pops without asking when there is no profile or it has no unsaved changes; otherwise
            // the page is left only after the user confirms.
            if (Profile?.IsChanged != true)
            {
                await Shell.Current.Navigation.PopAsync();
            }
            else
            {
                var result = await Dialogs.ConfirmAsync(AppResources.CommonUnsavedChanges, null,
                    AppResources.CommonYes, AppResources.CommonNo);
                if (result)
                {
                    await Shell.Current.Navigation.PopAsync();
                }
            }
        });

        public UserProfileModel Profile
        {
            get => profile;
            // Moves the PropertyChanged handler to the new model, so replaced profiles stop
            // forwarding edits, then re-raises SaveCommand.
            set
            {
                if (!Equals(profile, value))
                {
                    if (profile != null)
                    {
                        profile.PropertyChanged -= OnProfilePropertyChanged;
                    }
                    if (value != null)
                    {
                        value.PropertyChanged += OnProfilePropertyChanged;
                    }
                    profile = value;
                    RaisePropertyChanged(nameof(SaveCommand));
                    RaisePropertyChanged();
                }
            }
        }

        private bool moreTapped;

        public bool MoreTapped
        {
            get => moreTapped;
            set
            {
                if (moreTapped == value)
                    return;

                moreTapped = value;
                RaisePropertyChanged(nameof(ShowMoreCommand));
                RaisePropertyChanged();
            }
        }

        public ICommand RefreshCommand { get; }

        [CommandDependsOn(nameof(Profile))]
        public ICommand SaveCommand => CreateCommand(async () =>
        {
            var validation = await ValidateAsync(Profile, userProfileValidator);
            // A null validation result is treated as invalid, so nothing is sent.
            if (validation?.IsValid != true)
            {
                Snackbar.ShowError(string.Format(AppResources.CommonInvalidOrIncompleteError, AppResources.Profile));
                return;
            }
            var dto = MapperFactory().Map<UserUpdateDto>(Profile);
            // The using block closes the loading dialog on both the error return and the success
            // path before any snackbar appears.
            using (var dlg = Dialogs.Loading(text: AppResources.ProfileSaveLoading))
            {
                var result = await Client.UpdateProfileAsync(dto);
                if (result == null)
                {
                    Snackbar.ShowError(AppResources.ProfileSaveError);
                    return;
                }
            }
            // Commit runs only after the server returned a result; Edit is then called again so
            // the profile stays editable for further changes.
            Profile.Commit();
            Snackbar.ShowSuccess(AppResources.ProfileSaveSuccess);
            // Nothing in this command sets IsRefreshing back to false; ReloadProfile is where that
            // happens.
            IsRefreshing = true;
            Profile?.Edit();

        }, () => (Profile?.IsChanged == true));

        private ImageSource profileImage;

        public ImageSource ProfileImage
        {
            get => profileImage;
            set
            {
                if (Equals(profileImage, value)) return;
                profileImage = value;
                RaisePropertyChanged();
            }
        }

        private bool isRefreshing;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                    return;

                isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        public ICommand DeleteAccountCommand
            => CreateAsyncCommand(async () =>
            {
                var delete = await Dialogs.ConfirmAsync(AppResources.UserProfileViewModel_DeleteAccountCommand_Question, null,
                    AppResources.CommonYes, AppResources.CommonNo);
                if (delete)
                {
                    // Logout and clearing the stored user info happen only after the client
                    // reports the deletion succeeded, and before navigating to the login screen; a
                    // failed deletion leaves the session as it was.
                    if (await Client.DeleteAccount())
                    {
                        await AuthService.LogoutAsync();
                        AppStateService.SetUserInfo(null);
                        await Shell.Current.NavigateToLoginRegisterAsync();
                        Snackbar.ShowSuccess(AppResources.UserProfileViewModel_DeleteAccountCommand_Success);
                    }
                    else
                    {
                        Snackbar.ShowError(AppResources.UserProfileViewModel_DeleteAccountCommand_Failed);
                    }
                }
            });

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            // While a picture is being picked, appearing again does nothing, so MapProfile does
            // not replace Profile and discard the pending picture.
            if (isCapturing)
                return;

            MapProfile();
            // MapProfile leaves Profile as it was when app state has no user info, so a null here
            // means no profile has been mapped yet; the page is then closed without animation.
            if (Profile == null)
            {
                Snackbar.ShowError(AppResources.ProfileLoadError);
                await Shell.Current.Navigation.PopAsync(false);
                return;
            }
            IsRefreshing = true;
        }

        private async Task ReloadProfile()
        {
            // App state is refreshed before remapping, so the new Profile is built from the
            // refreshed state; Edit reopens it for changes, as SaveCommand does after committing.
            IsRefreshing = true;
            await AppStateService.RefreshAsync(true);
            MapProfile();
            Profile?.Edit();
            IsRefreshing = false;
        }

        private void MapProfile()
        {
            // Each mapping creates a new Profile, and the Profile setter detaches the old one's
            // handler; with no user info nothing changes.
            var info = AppStateService?.AppState?.UserInfo;
            if (info != null)
            {
                var mapper = MapperFactory();
                Profile = mapper.Map<UserProfileModel>(info);
                ProfileImage = ImageSource.FromUri(new Uri(Profile.ProfilePictureSource));
            }
        }

        private async Task OnChangePictureAsync()
        {
            // isCapturing is true only while the pick or capture is awaited, which is the window
            // OnAppearingAsync checks.
            isCapturing = true;
            var result = await MediaService.PickOrCaptureAsync(true);
            isCapturing = false;
            if (result?.IsOk != true)
                return;

            string profilePictureSource = result.Value.FilePath;
            // Choosing the same file path again is ignored. Otherwise the picture is encoded
            // first, using the metadata orientation or 0 when there is none, and only then are the
            // path and the preview image updated.
            if (!Equals(profilePictureSource, Profile.ProfilePictureSource))
            {
                Profile.PictureContentBase64 = await DataTransformer.PictureToBase64Async(profilePictureSource, result.Value.Metadata?.Orientation ?? 0);
                Profile.ProfilePictureSource = profilePictureSource;
                ProfileImage = ImageSource.FromFile(profilePictureSource);
            }
        }

        /// <summary>
        /// Re-raises Profile for edits inside the model so SaveCommand, declared as depending on
        /// Profile, re-checks IsChanged.
        /// </summary>
        private void OnProfilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Profile));
        }
    }
}
