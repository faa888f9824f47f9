/*
 * Derives a route's summary figures from the points of its segments.
 */
using System;
using System.Linq;
using EvsaTra.Common.Persistence.Model;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Services
{
    public static class RouteUtils
    {
        /// <summary>
        /// Sets distance, ascent and descent (metres), duration and the bounding box (Lat/Lon the
        /// south-west corner, LatEnd/LonEnd the north-east one) from the points of the route's segments.
        /// </summary>
        public static void CalculateKeyfigures(Route route)
        {
            // Segments without points are dropped and each segment's points are ordered by Index
            // before pairing.
            var segments = route.RouteSegments?.Where(x => x.RoutePoints?.Any() == true)
                .Select(x => x.RoutePoints.OrderBy(p => p.Index).ToList()).ToList();
            // A route with no points is left unchanged.
            if (segments == null || segments.Count == 0)
                return;

            double distance = 0, ascend = 0, descend = 0;
            // Only consecutive points within a segment are paired, so gaps between segments add no
            // distance or climb.
            foreach (var points in segments)
                for (var i = 1; i < points.Count; i++)
                {
                    var (a, b) = (points[i - 1], points[i]);
                    // Scaled by 1000 to give the metres the summary names.
                    distance += GeolocatorUtils.CalculateDistance(new Position(a.Lat, a.Lng), new Position(b.Lat, b.Lng)) * 1000;
                    // A missing elevation on either point gives 0; 100 to 104 adds 4 to ascend,
                    // and 104 to 101 adds 3 to descend.
                    var climb = (b.Elevation - a.Elevation) ?? 0;
                    if (climb > 0) ascend += climb;
                    else descend -= climb;
                }

            var all = segments.SelectMany(x => x).ToList();
            var times = all.Where(x => x.Timestamp.HasValue).Select(x => x.Timestamp.Value).ToList();
            route.Distance = distance;
            route.Ascend = ascend;
            route.Descend = descend;
            // The span runs from the earliest to the latest timestamp over all segments, including
            // gaps between them; fewer than two timestamps give zero.
            route.Duration = times.Count > 1 ? times.Max() - times.Min() : TimeSpan.Zero;
            route.Lat = all.Min(x => x.Lat);
            route.Lon = all.Min(x => x.Lng);
            route.LatEnd = all.Max(x => x.Lat);
            route.LonEnd = all.Max(x => x.Lng);
        }
    }
}
