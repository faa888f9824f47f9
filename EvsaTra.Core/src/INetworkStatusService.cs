/*
 * Reports internet and Wi-Fi availability; INotifyPropertyChanged lets listeners react when these
 * flags change.
 */
using System;
using System.ComponentModel;

namespace EvsaTra.Core
{
    public interface INetworkStatusService : IDisposable, INotifyPropertyChanged
    {
        bool IsInternetConnectionAvailable { get; }
        bool IsWifiInternetConnectionAvailable { get; }

        bool NotifyIfNoInternetConnectionAvailable();
    }
}
