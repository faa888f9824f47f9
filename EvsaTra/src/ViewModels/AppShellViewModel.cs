/*
 * Keeps the shell's user header (name, email, profile picture) and the field-tester flag in step
 * with the user info held by AppStateService. The constructor hooks AppStateChanged and then fills
 * the properties once. Each later change is posted to the main thread, where UpdateViewModel
 * copies the user info and re-checks the role. OnAppearing asks AppStateService to refresh on a
 * background task after one second. Dispose unhooks the handler, since the event source would
 * otherwise keep a reference to this instance.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Services;
using EvsaTra.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EvsaTra.ViewModels;

public class AppShellViewModel : EvsaTraViewModelBase
{
    private bool isFieldTester;

    private string email;

    private string firstName;

    private string lastName;

    private string profilePictureUri;

    [Preserve]
    public AppShellViewModel(
        ILoggerFactory loggerFactory)
        : base(loggerFactory)
    {
        // The handler is hooked before the first read, so a state change that lands during
        // construction still reaches UpdateViewModel.
        AppStateService.AppStateChanged += this.AppStateService_AppStateChanged;

        this.UpdateViewModel();

        this.IsFieldTester = this.AuthService.IsInRole("FieldTester");
    }

    public DeviceIdiom DeviceIdiom => DeviceInfo.Idiom;

    public DevicePlatform DevicePlatform => DeviceInfo.Platform;

    public DeviceType DeviceType => DeviceInfo.DeviceType;

    /// <summary>
    /// The setter is public, unlike the profile properties, and like them it raises PropertyChanged
    /// only when the value really changes.
    /// </summary>
    public bool IsFieldTester
    {
        get => this.isFieldTester;
        set
        {
            if (this.isFieldTester == value)
            {
                return;
            }

            this.isFieldTester = value;
            this.RaisePropertyChanged(nameof(IsFieldTester));
        }
    }

    public string Email
    {
        get => this.email;
        // The setters are private and use an ordinal comparison, so only UpdateViewModel can set
        // them and an identical string raises no notification.
        private set
        {
            if (string.Equals(this.email, value, StringComparison.Ordinal))
            {
                return;
            }

            this.email = value;
            this.RaisePropertyChanged(nameof(Email));
        }
    }

    public string FirstName
    {
        get => this.firstName;
        private set
        {
            if (string.Equals(this.firstName, value, StringComparison.Ordinal))
            {
                return;
            }

            this.firstName = value;
            this.RaisePropertyChanged(nameof(FirstName));
        }
    }

    public string LastName
    {
        get => this.lastName;
        private set
        {
            if (string.Equals(this.lastName, value, StringComparison.Ordinal))
            {
                return;
            }

            this.lastName = value;
            this.RaisePropertyChanged(nameof(LastName));
        }
    }

    public string ProfilePictureUri
    {
        get => this.profilePictureUri;
        private set
        {
            if (string.Equals(this.profilePictureUri, value, StringComparison.Ordinal))
            {
                return;
            }

            this.profilePictureUri = value;
            this.RaisePropertyChanged(nameof(ProfilePictureUri));
        }
    }

    /// <summary>
    /// Because the property is expression-bodied, each read calls CreateAsyncCommand again. The
    /// command navigates to the "userprofile" route relative to the current shell location.
    /// </summary>
    public ICommand TapProfileCommand => this.CreateAsyncCommand(async () =>
    {
        await Shell.Current.GoToAsync("userprofile");
    });

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        if (disposing)
        {
            AppStateService.AppStateChanged -= this.AppStateService_AppStateChanged;
        }
    }

    private void AppStateService_AppStateChanged(object sender, AppStateChangedEventArgs e)
    {
        // The event can arrive on any thread, but these properties feed bindings, so the update is
        // posted to the main thread instead of run inline.
        Device.BeginInvokeOnMainThread(this.UpdateViewModel);
    }

    private void UpdateViewModel()
    {
        try
        {
            // Without user info the name, email and picture keep their previous values; only the
            // role flag below is re-evaluated.
            if (AppStateService.AppState?.UserInfo != null)
            {
                // Clearing first defeats the equality check in the setter: if the relative URL is
                // unchanged, null and then the same value still raise two notifications, so a
                // bound image reloads. If the old value was already null, this line does nothing.
                ProfilePictureUri = null;
                this.ProfilePictureUri = AppStateService.AppState.UserInfo.ProfilePictureRelUrl;

                this.LastName = AppStateService.AppState.UserInfo.LastName;
                this.FirstName = AppStateService.AppState.UserInfo.FirstName;
                this.Email = AppStateService.AppState.UserInfo.Email;

                // set logging UserId Enricher
                UserIdEnricher.UserId = AppStateService.AppState.UserInfo.Id;
            }

            this.IsFieldTester = this.AuthService.IsInRole("FieldTester");
        }
        catch (Exception e)
        {
            // Any failure is logged and swallowed, so a bad state change cannot escape into the
            // main-thread dispatch.
            this.Logger.LogError(e, "Failed to set UserParameters");
        }
    }

    public void OnAppearing()
    {
        // The task is not awaited, so OnAppearing returns at once, and any exception from
        // RefreshAsync stays inside the discarded task.
        Task.Run(async () =>
        {
            await Task.Delay(1000);
            await AppStateService.RefreshAsync();
        });
    }
}
