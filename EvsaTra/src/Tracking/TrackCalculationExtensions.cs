/*
 * Computes slope angles in degrees as the arctangent of elevation change over horizontal distance.
 * One overload works on two positions and can compute the distance in meters itself. The other
 * takes the numbers directly and keeps the sign of the change.
 */
using System;
using EvsaTra.Core;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Tracking
{
    [EvsaTra.Core.Annotations.Preserve(AllMembers = true)]
    public static class TrackCalculationExtensions
    {
        public static double CalculateGradient(this Position proposedPosition, Position previousPosition, double? distanceToPrevious = null)
        {
            var distance = distanceToPrevious ?? GeolocatorUtils.CalculateDistance(proposedPosition, previousPosition, GeolocatorUtils.DistanceUnits.Kilometers) * 1000;
            
            // Equal altitudes return 0 without dividing. Otherwise a 10 m rise over 10 m gives
            // atan(1), which is 45°.
            if (proposedPosition.Altitude == previousPosition.Altitude) return 0;
            return Math.Atan(Math.Abs(proposedPosition.Altitude - previousPosition.Altitude) / distance) * 180 / Math.PI;
        }

        public static double CalculateGradient(double elevationDiff, double distanceToPrevious)
        {
            if (elevationDiff == 0) return 0;
            // A signed difference gives a signed angle: -5 m over 100 m gives about -2.86°.
            return Math.Atan(elevationDiff / distanceToPrevious) * 180 / Math.PI;
        }
    }
}
