/*
 * Reports whether the device has internet access, and whether WiFi is among its active connection
 * profiles, by reading Xamarin.Essentials Connectivity on every access rather than caching.
 * Construction subscribes to the static ConnectivityChanged event, and each change raises
 * PropertyChanged for both properties so bound views re-read them. Dispose removes that
 * subscription.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Acr.UserDialogs;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;

namespace EvsaTra.Services
{
    public class NetworkStatusService : INetworkStatusService, IDisposable, INotifyPropertyChanged
    {
        private readonly IUserDialogs userDialogs;

        /// <summary>
        /// Chaining to the parameterless constructor means the connectivity subscription is made
        /// before the dialog service is stored.
        /// </summary>
        [Core.Annotations.Preserve]
        public NetworkStatusService(IUserDialogs userDialogs) : this()
        {
            this.userDialogs = userDialogs;
        }

        public bool IsInternetConnectionAvailable => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// A device connected over both cellular and WiFi still counts, since only membership of
        /// WiFi in the profile list is checked.
        /// </summary>
        public bool IsWifiInternetConnectionAvailable => this.IsInternetConnectionAvailable && Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi);

        public bool NotifyIfNoInternetConnectionAvailable()
        {
            var result = this.IsInternetConnectionAvailable;
            if (!result)
            {
                // The toast is queued rather than shown inline, so callers may run off the UI
                // thread and the method returns before the toast appears.
                Device.BeginInvokeOnMainThread(() => { userDialogs.Toast(AppResources.NetworkStatusService_NotifyIfNoInternetConnectionAvailable); });
            }

            return result;
        }

        public NetworkStatusService()
        {
            // The static event keeps this instance reachable until Dispose unsubscribes.
            Xamarin.Essentials.Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs connectivityChangedEventArgs)
        {
            OnPropertyChanged(nameof(this.IsInternetConnectionAvailable));
            OnPropertyChanged(nameof(this.IsWifiInternetConnectionAvailable));
        }

        public void Dispose()
        {
            Xamarin.Essentials.Connectivity.ConnectivityChanged -= OnConnectivityChanged;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// This is raised when a property was changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets called when a property was changed
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
