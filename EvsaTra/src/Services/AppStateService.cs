/*
 * Holds the app's single AppState object, loaded once from Xamarin.Essentials Preferences as JSON
 * when the service is built and written back in full after every change. Each setter (selected
 * equipment, field test, user info) updates the in-memory state, saves it, then raises
 * AppStateChanged. RefreshAsync fetches user info from the API when the user is logged in. It then
 * clears and preloads the profile picture in the FFImageLoading cache and applies the user info on
 * the main thread through SetUserInfo. An interlocked flag makes a refresh that overlaps another
 * one return false at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using EvsaTra.Api;
using EvsaTra.Config;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EvsaTra.Services
{
    public class AppStateService : IAppStateService
    {
        readonly AppState appState;
        readonly Uri baseUri;
        readonly IImageService imageService;
        readonly ILogger logger;
        readonly INetworkStatusService networkStatusService;
        readonly IAuthService loginService;
        readonly ILoginTokenStore loginTokenStore;
        readonly IEvsaTraClient evsaTraClient;
        /// <summary>
        /// 0 means idle and 1 means a refresh is running; an int is used so Interlocked can switch
        /// it atomically.
        /// </summary>
        int isRefreshing = 0;

        [Preserve]
        public AppStateService([NotNull] IApiUrlProvider apiUrlProvider, [NotNull] ILoginTokenStore loginTokenStore, [NotNull] IEvsaTraClient evsaTraClient, [NotNull] IAuthService loginService, [NotNull] IImageService imageService, [NotNull] ILogger logger, [NotNull] INetworkStatusService networkStatusService)
        {
            // The base URL is later used to turn relative profile picture paths into absolute
            // URLs.
            this.baseUri = apiUrlProvider.BaseUrl ?? throw new ArgumentNullException(nameof(apiUrlProvider));
            this.loginTokenStore = loginTokenStore ?? throw new ArgumentNullException(nameof(loginTokenStore));
            this.evsaTraClient = evsaTraClient ?? throw new ArgumentNullException(nameof(evsaTraClient));
            this.loginService = loginService ?? throw new ArgumentNullException(nameof(loginService));
            this.imageService = imageService ?? throw new ArgumentNullException(nameof(imageService));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.networkStatusService = networkStatusService ?? throw new ArgumentNullException(nameof(networkStatusService));
            // Runs last because GetAppState uses the logger when loading fails.
            appState = GetAppState();
        }

        /// <summary>
        /// Returns true only when the user is logged in and user info arrives. Other outcomes
        /// return false, and client exceptions propagate to the caller. With the default force =
        /// true, the Wi-Fi check is skipped.
        /// </summary>
        public async Task<bool> RefreshAsync(bool force = true)
        {
            // The flag is set to 1 only if it was 0, so a concurrent caller skips straight to
            // return false. Since the try sits inside this if, only the caller that set the flag
            // resets it.
            if (Interlocked.CompareExchange(ref isRefreshing, 1, 0) == 0)
                try
                {
                    if (!force && !networkStatusService.IsWifiInternetConnectionAvailable)
                    {
                        return false;
                    }

                    logger.LogTrace("Refreshing AppState/UserInfo");
                    if (await loginService.IsLoggedIn() is true)
                    {
                        var userInfo = await evsaTraClient.GetUserInfoAsync().ConfigureAwait(false);
                        if (userInfo != null)
                        {
                            await PreloadUserAvatar(userInfo);
                            // SetUserInfo raises AppStateChanged, so it runs on the main thread,
                            // where UI handlers can safely react.
                            await Device.InvokeOnMainThreadAsync(() =>
                            {
                                SetUserInfo(userInfo);
                            });
                            return true;
                        }
                    }
                }
                finally
                {
                    Interlocked.Exchange(ref isRefreshing, 0);
                }

            return false;
        }

        /// <summary>
        /// Computes the disk cache key the same way FFImageLoading does, as the MD5 of the absolute
        /// URL. A cached copy is invalidated in every cache so that a changed picture at the same
        /// URL is fetched again. The fresh download is then queued with a 30-day cache duration.
        /// </summary>
        async Task PreloadUserAvatar([NotNull] EvsaTra.Api.UserInfoDto userInfo)
        {
            if (userInfo == null)
            {
                throw new ArgumentNullException(nameof(userInfo));
            }

            // A relative path is resolved against the base URL, while an absolute one replaces it.
            var profilePictureAbsoluteUri = new Uri(baseUri, userInfo.ProfilePictureRelUrl).ToString();

            var diskCacheKey = imageService.Config.MD5Helper.MD5(profilePictureAbsoluteUri);
            var cacheExists = await imageService.Config.DiskCache.ExistsAsync(diskCacheKey);
            logger.LogTrace("Check if image " + profilePictureAbsoluteUri + " is cached");
            if (cacheExists)
            {
                await imageService.InvalidateCacheEntryAsync(profilePictureAbsoluteUri, FFImageLoading.Cache.CacheType.All, true);
                // If the entry still exists after invalidation, the invalidation did not work, so
                // the logged result is the negation of this check.
                var cacheClearedSuccessfully = await imageService.Config.DiskCache.ExistsAsync(diskCacheKey);
                logger.LogTrace("Cache for " + profilePictureAbsoluteUri + " cleared " + (!cacheClearedSuccessfully ? "successfully" : "failed"));
            }

            try
            {
                logger.LogTrace("Preloading new image...");
                // Preload is not awaited, so this catch sees only errors thrown while queuing the
                // load.
                imageService
                    .LoadUrl(profilePictureAbsoluteUri, TimeSpan.FromDays(30))
                    .Preload();
            }
            catch (Exception e)
            {
                this.logger.LogError(e, "Error while preloading image " + profilePictureAbsoluteUri);
            }
        }

        public void SetSelectedEquipment(Equipment equipment)
        {
            appState.SelectedEquipment = equipment;
            SaveAppState();
            OnAppStateChanged(new AppStateChangedEventArgs());
        }

        public void SetFieldTest(FieldTestDto fieldTest)
        {
            appState.SelectedFieldTest = fieldTest;
            SaveAppState();
            OnAppStateChanged(new AppStateChangedEventArgs());
        }

        public event EventHandler<AppStateChangedEventArgs> AppStateChanged;

        public IAppState AppState => appState;

        public void SetUserInfo(UserInfoDto userInfo)
        {
            if (userInfo != null)
            {
                // An absolute URL stays as it is when resolved again, so converting the same
                // object twice gives the same result. A null userInfo clears the stored user info.
                userInfo.ProfilePictureRelUrl = new Uri(baseUri, userInfo.ProfilePictureRelUrl).ToString();
            }

            appState.UserInfo = userInfo;
            SaveAppState();
            OnAppStateChanged(new AppStateChangedEventArgs());
        }

        protected virtual void OnAppStateChanged(AppStateChangedEventArgs e)
        {
            AppStateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Falls back to an empty AppState when the key is missing or the stored JSON fails to
        /// deserialize.
        /// </summary>
        AppState GetAppState()
        {
            try
            {
                if (Preferences.ContainsKey(AppConstants.AppStatePreferencesKey))
                {
                    return JsonConvert.DeserializeObject<AppState>(Preferences.Get(AppConstants.AppStatePreferencesKey, ""));
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error loading AppState", ex);
            }

            return new AppState();
        }

        void SaveAppState()
        {
            // The whole state object is serialized on every change, replacing the previous JSON.
            Preferences.Set(AppConstants.AppStatePreferencesKey, JsonConvert.SerializeObject(appState));
        }
    }
}
