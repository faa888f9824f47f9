namespace EvsaTra.Models
{
    /// <summary>
    /// Time ranges the recordings list can be filtered by.
    /// </summary>
    public enum RecordingFilter
    {
        ALL,
        TODAY,
        YESTERDAY,
        LASTWEEK,
        OLDERTHANWEEK
    }
}
