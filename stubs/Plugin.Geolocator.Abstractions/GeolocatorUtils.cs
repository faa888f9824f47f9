// Stand-in for Plugin.Geolocator.Abstractions' GeolocatorUtils: the great-circle distance between two fixes.
using System;

namespace Plugin.Geolocator.Abstractions
{
    public static class GeolocatorUtils
    {
        private const double EarthRadiusKilometers = 6371.0;

        public enum DistanceUnits
        {
            Kilometers
        }

        /// <summary>
        /// units is ignored and the result is always in kilometres; Plugin.Geolocator also offers
        /// miles.
        /// </summary>
        public static double CalculateDistance(Position positionStart, Position positionEnd, DistanceUnits units = DistanceUnits.Kilometers)
        {
            double Radians(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Radians(positionEnd.Latitude - positionStart.Latitude);
            var dLon = Radians(positionEnd.Longitude - positionStart.Longitude);
            var a = Math.Pow(Math.Sin(dLat / 2), 2)
                    + Math.Cos(Radians(positionStart.Latitude)) * Math.Cos(Radians(positionEnd.Latitude)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return EarthRadiusKilometers * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
