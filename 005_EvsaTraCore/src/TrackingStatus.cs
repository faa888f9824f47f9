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
    }
}
