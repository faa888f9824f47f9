/*
 * Plain data holders for a media file: its current and original path, plus optional GPS position,
 * GPS and original timestamps and orientation, each null when unknown.
 */
using System;

namespace EvsaTra.Services
{
    /// <summary>
    /// Holds a media file together with optional metadata.
    /// </summary>
    public class Media
    {
        public string FilePath { get; set; }

        public string OriginalFilePath { get; set; }

        public MediaMetadata Metadata { get; set; }
    }

    public class MediaMetadata
    {
        public double? GpsLongitude { get; set; }
        public double? GpsLatitude { get; set; }
        public DateTimeOffset? GpsTimestamp { get; set; }
        public DateTimeOffset? OriginalTimestamp { get; set; }
        public ushort? Orientation { get; set; }
    }
}
