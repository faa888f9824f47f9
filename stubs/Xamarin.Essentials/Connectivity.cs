// Stand-in for Xamarin.Essentials' Connectivity: the host is always online through WiFi; no change is ever raised.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public enum ConnectionProfile
    {
        Unknown,
        Ethernet,
        WiFi
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
    }
}
