using System;
using System.Collections.Generic;

namespace EvsaTra.Common.Simplify
{
    public static class SimplificationHelpers
    {
        /// <summary>
        /// Simplifies the given list of points in 3D space. The Z-axis will be used to dermine which points are more important than others, but the returned points will all be flat on the 2D plane (flatten each point, e.g. x = p.Location.Longitude, y = p.Location.Latitude, and z = p.Altiude).
        /// </summary>
        public static IList<T> Simplify<T>(this IList<T> points, Func<T, T, bool> equalityChecker, Func<T, double> xExtractor, Func<T, double> yExtractor, Func<T, double> zExtractor, double tolerance = 1, bool highestQuality = false)
        {
            // Z only ranks which points are kept; the kept points are returned as they are.
            var simplifier = new Simplifier3D<T>(equalityChecker, xExtractor, yExtractor, zExtractor);

            return simplifier.Simplify(points, tolerance, highestQuality);
        }

        /// <summary>
        /// Simplifies the path of the given points. Lookup the Ramer-Douglas-Peucker algorithm: https://en.wikipedia.org/wiki/Ramer%E2%80%93Douglas%E2%80%93Peucker_algorithm
        /// </summary>
        public static IList<T> Simplify<T>(this IList<T> points, Func<T, T, bool> equalityChecker, Func<T, double> xExtractor, Func<T, double> yExtractor, double tolerance = 1, bool highestQuality = false)
        {
            // The equality checker and extractors are handed straight to Simplifier2D.
            var simplifier = new Simplifier2D<T>(equalityChecker, xExtractor, yExtractor);

            return simplifier.Simplify(points, tolerance, highestQuality);
        }
    }
}
