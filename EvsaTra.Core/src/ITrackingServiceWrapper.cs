/*
 * Holds a connection to an IEvsaTraTrackingService; Connected and Disconnected events accompany
 * the IsConnected flag.
 */
using System;

namespace EvsaTra.Core
{
    public interface ITrackingServiceWrapper
    {
        bool IsConnected { get; }

        IEvsaTraTrackingService TrackingService { get; }
        void StartService();
        void StopService();
        void Unbind();

        event EventHandler<EventArgs> Connected;

        event EventHandler<EventArgs> Disconnected;
    }
}
