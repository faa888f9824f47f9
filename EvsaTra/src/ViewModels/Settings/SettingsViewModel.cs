/*
 * Backs the settings screen. Each bindable property reads and writes a value held in AppSettings,
 * and the commands log out, open external pages, check battery optimization, clear the map tile
 * cache and reset the tracking parameters. Apart from Version and the two role flags, which are
 * fixed when the view model is built, every getter reads AppSettings on each call. A setter writes
 * a stored value and raises PropertyChanged only when that value differs. Commands that change
 * several values at once raise PropertyChanged themselves for each property they affect.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Services.Interfaces;
using EvsaTra.ViewModels.Base;
using EvsaTra.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace EvsaTra.ViewModels.Settings
{
    public class SettingsViewModel : EvsaTraViewModelBase
    {
        #region Fields

        /// <summary>
        /// Battery service used only by OpenEnergyOptions, to test the battery-optimization state
        /// and to open the matching system setting.
        /// </summary>
        readonly IBatteryService batteryService;
        private bool isFieldTester;

        #endregion

        #region Properties
        /// <summary>
        /// Computed once when the view model is created, in the form "EvsaTra &lt;version&gt;
        /// (&lt;build&gt;)", from the installed app's version and build.
        /// </summary>
        public string Version { get; } = $"EvsaTra {VersionTracking.CurrentVersion} ({VersionTracking.CurrentBuild})";

        #endregion

        #region Constructors

        [Preserve]
        public SettingsViewModel(ILoggerFactory loggerFactory,
            IBatteryService batteryService)
            : base(loggerFactory)
        {
            this.batteryService = batteryService;

            // Any one of the three roles grants IsDeveloper, so a field tester is also a developer
            // here. IsDeveloper has no setter and cannot change after construction.
            IsDeveloper = AuthService.IsInAnyRole("Developer", "BetaTester", "FieldTester");
            IsFieldTester = AuthService.IsInRole("FieldTester");
        }

        #endregion

        #region Commands
        public bool IsDeveloper { get; }

        /// <summary>
        /// This is an expression-bodied property, so every read calls CreateAsyncCommand again and
        /// returns a new command object.
        /// </summary>
        public ICommand LogoutCommand => CreateAsyncCommand(async () =>
        {
            // If LogoutAsync throws, the await rethrows and neither the user info reset nor the
            // navigation runs.
            await AuthService.LogoutAsync();

            AppStateService.SetUserInfo(null);

            await Shell.Current.NavigateToLoginRegisterAsync();
        });

        public bool AutoUnpause
        {
            get => AppSettings.AutoUnpause;
            set
            {
                // The early return and the Equals check below compare the same value, so an
                // unchanged value writes nothing and raises no notification. The other
                // stored-setting setters follow the same pattern.
                if (AutoUnpause == value) return;

                if (!Equals(AppSettings.AutoUnpause, value))
                {
                    AppSettings.AutoUnpause = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool UseAutomaticSync
        {
            get => AppSettings.UseAutomaticSync;
            set
            {
                if (UseAutomaticSync == value) return;

                if (!Equals(AppSettings.UseAutomaticSync, value))
                {
                    AppSettings.UseAutomaticSync = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool UseMetricalUnits
        {
            get => AppSettings.UseMetricalUnits;
            set
            {
                if (UseMetricalUnits == value) return;


                if (!Equals(AppSettings.UseMetricalUnits, value))
                {
                    AppSettings.UseMetricalUnits = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Exposed under a different name from the AppSettings.SaveRawData flag it stores.
        /// </summary>
        public bool SaveRawActivityDebug
        {
            get => AppSettings.SaveRawData;
            set
            {
                if (SaveRawActivityDebug == value) return;

                if (!Equals(AppSettings.SaveRawData, value))
                {
                    AppSettings.SaveRawData = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Removes every occurrence of "/storage/emulated" from the raw-data base path for display,
        /// so "/storage/emulated/0/logs" becomes "/0/logs".
        /// </summary>
        public string LogPath => AppSettings.ActivityRawBasePath.Replace("/storage/emulated", "");

        public double MinimumDistance
        {
            // The stored value is clamped into 2.0–10.0 on read, so a stored 1.5 shows as 2.0 and
            // a stored 12 shows as 10.0. The stored value itself stays unchanged until it is
            // written.
            get => Math.Clamp(AppSettings.TrackingParameters.MinimumDistance, 2.0, 10.0);
            set
            {
                // The comparison uses the clamped value. With 1.5 stored, setting 2.0 returns here
                // and leaves 1.5 in storage.
                if (MinimumDistance == value) return;

                // TrackingParameters is read, changed and then assigned back through its setter.
                // That assignment is the only step here that hands the new value to AppSettings.
                var trackingParameters = AppSettings.TrackingParameters;
                if (!Equals(trackingParameters.MinimumDistance, value))
                {
                    trackingParameters.MinimumDistance = value;
                    AppSettings.TrackingParameters = trackingParameters;
                    RaisePropertyChanged();
                }
            }
        }

        public double AltitudeChangeThreshold
        {
            get => AppSettings.TrackingParameters.AltitudeChangeThreshold;
            set
            {
                if (AltitudeChangeThreshold == value) return;

                // Uses the same read, modify and assign-back steps as MinimumDistance, but no
                // range is enforced for this value.
                var trackingParameters = AppSettings.TrackingParameters;
                if (!Equals(trackingParameters.AltitudeChangeThreshold, value))
                {
                    trackingParameters.AltitudeChangeThreshold = value;
                    AppSettings.TrackingParameters = trackingParameters;
                    RaisePropertyChanged();
                }
            }
        }

        public int AltitudeMovingAverageLength
        {
            get => AppSettings.TrackingParameters.AltitudeMovingAverageLength;
            set
            {
                if (AltitudeMovingAverageLength == value) return;

                var trackingParameters = AppSettings.TrackingParameters;
                if (!Equals(trackingParameters.AltitudeMovingAverageLength, value))
                {
                    trackingParameters.AltitudeMovingAverageLength = value;
                    AppSettings.TrackingParameters = trackingParameters;
                    RaisePropertyChanged();
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Launcher.TryOpenAsync reports whether it could open the address. That result is
        /// discarded here.
        /// </summary>
        public ICommand OpenTermsOfServiceCommand => CreateCommand(async () => await Launcher.TryOpenAsync("https://www.evsatra.example/Terms"));

        public ICommand OpenPrivacyPolicyCommand => CreateCommand(async () => await Launcher.TryOpenAsync("https://www.evsatra.example/Privacy"));

        /// <summary>
        /// The leading // makes this an absolute Shell route.
        /// </summary>
        public ICommand OpenFeedBackCommand => CreateCommand(async () => await Shell.Current.GoToAsync("//settings/feedback"));

        public ICommand OpenEnergyOptions => CreateCommand(async () =>
        {
            // The user is prompted only while the app is still under battery optimization. The
            // setting screen opens only on confirmation, and choosing Ignore does nothing.
            if (!batteryService.CheckIsIgnoringBatteryOptimizations())
            {
                var confirmation = await Dialogs.ConfirmAsync(AppResources.Common_EnergyRestriction_Detail,
                    AppResources.Common_EnergyRestriction, AppResources.Common_Ok, AppResources.Common_Ignore);
                if (confirmation) batteryService.StartSetting();
            }
            else
            {
                Snackbar.ShowInfo(AppResources.SettingsViewModel_EnergyAlreadOptimized);
            }
        });
        public ICommand OpenImprintCommand => CreateCommand(async () => await Launcher.TryOpenAsync("https://www.evsatra.example/Imprint"));
        /// <summary>
        /// Divides the cache size by 1024 twice and rounds to two decimals. For example, 3,670,016
        /// gives 3.5 and 1,000,000 gives 0.95.
        /// </summary>
        public double CacheSize => Math.Round(TileCache.GetCacheSize() / 1024.0 / 1024.0, 2);
        public ICommand ClearMapCache => CreateCommand(async () =>
        {
            Dialogs.ShowLoading("Clearing Cache...");

            // Clearing runs on a thread-pool thread, so the calling thread stays free to show the
            // loading dialog.
            await Task.Run(() => TileCache.ClearCache());

            Dialogs.HideLoading();
            Snackbar.ShowSuccess("Cache successfully cleared");
            // CacheSize is computed on every read, so this notification makes bound views fetch
            // the size again after clearing.
            RaisePropertyChanged(nameof(CacheSize));
        });

        #endregion
        /// <summary>
        /// Set once from the FieldTester role in the constructor. Unlike the stored settings above,
        /// it lives in a field and raises PropertyChanged only when it changes.
        /// </summary>
        public bool IsFieldTester
        {
            get => isFieldTester;
            set
            {
                if (isFieldTester == value) return;
                isFieldTester = value;
                RaisePropertyChanged();
            }
        }

        public ICommand RestoreTrackingDefaults => CreateCommand(() =>
        {
            // Replaces the whole parameter set with the defaults. The three derived properties are
            // then notified one by one, because their setters are bypassed.
            AppSettings.TrackingParameters = Core.Utils.TrackCalculationParameters.Default;
            RaisePropertyChanged(nameof(AltitudeMovingAverageLength));
            RaisePropertyChanged(nameof(AltitudeChangeThreshold));
            RaisePropertyChanged(nameof(MinimumDistance));
        });
    }
}
