/*
 * Wraps a geolocator position with a sequence counter, optional sensor readings and distance
 * values, and renders it as one semicolon-separated line.
 */
using System.Globalization;
using EvsaTra.Core.Annotations;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Tracking
{
    [Preserve(AllMembers = true)]
    public class PositionAdvanced : Position
    {
        public int Counter { get; set; }

        public double? HeartRate { get; set; }
        public double? Cadence { get; set; }
        public double? Steps { get; set; }
        public uint? CumulativeSteps { get; set; }
        public double? Gradient { get; set; }

        public double AbsoluteDistance { get; set; }
        public double DistanceToPrevious { get; set; }

        /// <summary>
        /// A null position is swapped for a new default Position, so the base copy gets an empty
        /// position rather than null.
        /// </summary>
        public PositionAdvanced(Position position, int counter)
            : base(position ?? new Position())
        {
            this.Counter = counter;
        }

        public override string ToString()
        {
            // Only the counter and inherited fields are written; counter 7 prints as 0007, and
            // decimal separators follow the current culture.
            return string.Format(CultureInfo.CurrentCulture,
                                 "{0:D4};{1:dd.MM.yyyy HH:mm:ss};{2:F7};{3:F7};{4:F2};{5:F1};{6:F1};{7:F3};{8:F1}",
                                 this.Counter, this.Timestamp, this.Latitude, this.Longitude, this.Altitude,
                                 this.Accuracy, this.AltitudeAccuracy, this.Speed, this.Heading);
        }
    }
}
