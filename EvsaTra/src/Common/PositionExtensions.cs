/*
 * Computes distance and bearing between map positions on a spherical Earth. The distance uses the
 * haversine formula.
 */
using System;
using Xamarin.Forms.Maps;

namespace EvsaTra.Common
{
    public static class PositionExtensions
    {
        /// <summary>
        /// A mean radius; results are approximations for a sphere.
        /// </summary>
        private const double EarthRadiusMeters = 6371000;

        private static double Radians(double degrees) => degrees * Math.PI / 180;

        /// <summary>Great-circle distance to the other position, in metres.</summary>
        public static double CalculateDistance(this Position position, Position other)
        {
            var dLat = Radians(other.Latitude - position.Latitude);
            var dLon = Radians(other.Longitude - position.Longitude);
            var a = Math.Pow(Math.Sin(dLat / 2), 2) +
                    Math.Cos(Radians(position.Latitude)) * Math.Cos(Radians(other.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            // The atan2 form keeps precision for both very near and nearly opposite points;
            // identical positions give a = 0 and so 0 metres.
            return EarthRadiusMeters * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        /// <summary>Initial compass bearing towards the other position, in degrees from 0 to 360.</summary>
        public static double Bearing(this Position position, Position other)
        {
            double lat1 = Radians(position.Latitude), lat2 = Radians(other.Latitude);
            var dLon = Radians(other.Longitude - position.Longitude);
            var bearing = Math.Atan2(Math.Sin(dLon) * Math.Cos(lat2),
                Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon));
            // Atan2 yields -180 to 180 degrees; adding 360 and taking the remainder maps, for
            // example, -90 to 270 and leaves 45 at 45.
            return (bearing * 180 / Math.PI + 360) % 360;
        }
    }
}
