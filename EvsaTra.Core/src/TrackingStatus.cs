namespace EvsaTra.Core
{
    public enum TrackingStatus
    {
        /// <summary>
        /// StoppedTracking is 0, so a default TrackingStatus means stopped.
        /// </summary>
        StoppedTracking,
        Tracking,
        Paused,

        // The names the app reads: a stopped service is one that has not started.
        NotStarted = StoppedTracking,
        Stopped = StoppedTracking,
        Running = Tracking,
        Started = Tracking,
    }
}
