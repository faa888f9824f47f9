/*
 * Extension methods that bridge the geolocator plugin's Position and the stored ActivityPosition
 * record. One gives the distance between two fixes in metres. The other rebuilds a
 * PositionAdvanced from a stored track point, copying location, motion, accuracy and sensor values
 * field by field.
 */
using EvsaTra.Common.Persistence.Model;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Tracking
{
    public static class GeolocatorPositionExtensions
    {
        /// <summary>Great-circle distance between two fixes, in metres.</summary>
        public static double CalculateDistanceMeter(this Position position, Position other)
        {
            // The plugin returns kilometres, so the result is multiplied by 1000, e.g. 1.25 km
            // becomes 1250 m.
            return GeolocatorUtils.CalculateDistance(position, other, GeolocatorUtils.DistanceUnits.Kilometers) * 1000;
        }

        /// <summary>The stored track point back as a fix, with the values that were stored from it.</summary>
        public static PositionAdvanced ToPosition(this ActivityPosition p)
        {
            return new PositionAdvanced(new Position
            {
                Latitude = p.Lat, Longitude = p.Lon, Altitude = p.Elevation, Speed = p.Speed, Timestamp = p.Timestamp,
                Accuracy = p.Accuracy, AltitudeAccuracy = p.ElevationAccuracy, Heading = p.Bearing
            }, p.Counter)
            {
                HeartRate = p.Heartrate, Cadence = p.Cadence, Steps = p.Steps, CumulativeSteps = (uint?)p.CumulativeSteps,
                Gradient = p.Gradient, DistanceToPrevious = p.DistanceToPrevious, AbsoluteDistance = p.AbsoluteDistance
            };
        }
    }
}
