/*
 * Event arguments holding a TrackingStatus, which can be replaced after construction.
 */
using System;

namespace EvsaTra.Core
{
    public class TrackingStatusChanged : EventArgs
    {
        public TrackingStatusChanged(TrackingStatus status)
        {
            Status = status;
        }

        public TrackingStatus Status { get; set; }
    }
}
