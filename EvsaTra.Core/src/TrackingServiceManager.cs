using System;
using EvsaTra.Core.Utils;

 
namespace EvsaTra.Core
{
    /// <summary>
    /// Binds the view models to the tracking service: on the phone the service runs in the
    /// foreground service of the head, here it is the one the container holds.
    /// </summary>
    public class TrackingServiceManager : ITrackingServiceWrapper
    {
        private readonly IEvsaTraTrackingService trackingService;

        public TrackingServiceManager(IEvsaTraTrackingService trackingService)
        {
            this.trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
        }

        public bool IsConnected { get; private set; }

        public IEvsaTraTrackingService TrackingService => trackingService;

        public event EventHandler<EventArgs> Connected;

        public event EventHandler<EventArgs> Disconnected;

        public void StartService()
        {
            if (IsConnected) return;
            IsConnected = true;
            Connected?.Invoke(this, EventArgs.Empty);
        }

        public void StopService()
        {
            Unbind();
        }

        public void Unbind()
        {
            if (!IsConnected) return;
            trackingService.OnUnbind();
            IsConnected = false;
            Disconnected?.Invoke(this, EventArgs.Empty);
        }
    }
}
