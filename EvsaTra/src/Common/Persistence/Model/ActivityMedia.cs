/*
 * Maps one media item of an activity onto a SQLite table, and the PropertyChanged attribute adds
 * property-change notification to it.
 */
using System;
using System.Runtime.CompilerServices;
using PropertyChanged;
using SQLite;

namespace EvsaTra.Common.Persistence.Model
{
    [AddINotifyPropertyChangedInterface]
    public class ActivityMedia
    {
        [PrimaryKey]
        public string Id { get; set; }

        public ActivityMedia()
        {
            // Each new instance gets a hyphenated GUID string as its key, so callers need not
            // assign one before inserting.
            Id = Guid.NewGuid().ToString("D");
        }

        /// <summary>
        /// Not stored as a column; the link to the activity is kept only in ActivityId.
        /// </summary>
        [Ignore]
        public Activity Activity { get; set; }
        public string MediaFilePath { get; set; }
        public string FileUrl { get; set; }
        public int? MediaOrientation { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
        public bool IsSynced { get; set; }
        [Indexed]
        public string ActivityId { get; set; }
    }
}
