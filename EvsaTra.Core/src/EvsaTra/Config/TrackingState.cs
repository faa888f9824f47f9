/*
 * Holds a track id and its tracking status, persisted by AppSettings.LastState.
 */
using EvsaTra.Core;

namespace EvsaTra.Config
{
	public class TrackingState
    {
        public string TrackId { get; set; }
        public TrackingStatus Status { get; set; }
    }
}
