/*
 * Stores one recorded track point of an activity as a SQLite row with no primary key; points are
 * tied to their activity only through the indexed ActivityId column.
 */
using System;
using PropertyChanged;
using SQLite;

namespace EvsaTra.Common.Persistence.Model
{
    [AddINotifyPropertyChangedInterface]
    public class ActivityPosition
    {
        [Indexed]
        public string ActivityId {get;set;}
        /// <summary>
        /// Not stored, so the caller must fill this object using ActivityId.
        /// </summary>
        [Ignore]
        public Activity Activity { get; set; }
        public int Counter {get;set;}
        public DateTimeOffset Timestamp {get;set;}
        public double Distance {get;set;}
        public double Lat {get;set;}
        public double Lon {get;set;}
        /// <summary>
        /// Nullable readings map to nullable columns, so absent values stay NULL rather than zero.
        /// </summary>
        public double? Heartrate {get;set;}
        public double? Cadence {get;set;}
        public double Elevation {get;set;}
        public double? Power {get;set;}
        public double Accuracy {get;set;}
        public double Speed {get;set;}
        public double Bearing {get;set;}
        public double? Steps {get;set;}
        public double ElevationAccuracy {get;set;}
        public double? CumulativeSteps {get;set;}
        public double? Gradient {get;set;}
        public double AbsoluteDistance {get;set;}
        public double DistanceToPrevious {get; set;}
    }
}
