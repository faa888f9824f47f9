/*
 * Reduces a path to fewer points while keeping its shape within a tolerance, comparing squared
 * distances so no square roots are needed. Simplify first optionally thins the input with a
 * radial-distance pass, then marks points to keep in a flag array through recursive
 * Douglas-Peucker splitting, and finally copies the flagged points in their original order.
 * Coordinates come from the extractor delegates, so any point type works; the 2D subclass fixes z
 * at zero.
 */
using System;
using System.Collections.Generic;

namespace EvsaTra.Common.Simplify
{
    /// <summary>
    /// Ramer-Douglas-Peucker simplification of a path of points in 3D space (distances in the units of the
    /// extracted coordinates). Without highest quality, points closer than the tolerance to their kept
    /// predecessor are dropped first, which is faster.
    /// </summary>
    public class Simplifier3D<T>
    {
        private readonly Func<T, T, bool> equalityChecker;
        private readonly Func<T, double> x, y, z;

        public Simplifier3D(Func<T, T, bool> equalityChecker, Func<T, double> xExtractor, Func<T, double> yExtractor, Func<T, double> zExtractor)
        {
            this.equalityChecker = equalityChecker;
            x = xExtractor;
            y = yExtractor;
            z = zExtractor;
        }

        public IList<T> Simplify(IList<T> points, double tolerance = 1, bool highestQuality = false)
        {
            // Null or paths of two or fewer points are returned as the same instance, not copied.
            if (points == null || points.Count <= 2)
                return points;

            // Squaring once lets all comparisons skip square roots; tolerance 2 gives 4.
            var sqTolerance = tolerance * tolerance;
            var list = highestQuality ? points : RadialDistance(points, sqTolerance);
            var keep = new bool[list.Count];
            // Both endpoints are always kept; the recursion only decides points between them.
            keep[0] = keep[list.Count - 1] = true;
            DouglasPeucker(list, 0, list.Count - 1, sqTolerance, keep);

            var result = new List<T>();
            for (var i = 0; i < list.Count; i++)
                if (keep[i])
                    result.Add(list[i]);
            return result;
        }

        private IList<T> RadialDistance(IList<T> points, double sqTolerance)
        {
            var prev = points[0];
            var result = new List<T> { prev };
            // A point is kept only if it is farther than the tolerance from the last kept point,
            // not from its direct predecessor.
            for (var i = 1; i < points.Count; i++)
                if (SqDistance(points[i], prev) > sqTolerance)
                    result.Add(prev = points[i]);

            var last = points[points.Count - 1];
            // The last point is appended unless it already is the last kept one, so the path's end
            // survives thinning.
            if (!equalityChecker(prev, last))
                result.Add(last);
            return result;
        }

        private void DouglasPeucker(IList<T> points, int first, int last, double sqTolerance, bool[] keep)
        {
            // Starting at the tolerance means a point is chosen only if it lies strictly farther
            // than the tolerance from the chord.
            double maxSqDistance = sqTolerance;
            var index = -1;
            for (var i = first + 1; i < last; i++)
            {
                var sqDistance = SqSegmentDistance(points[i], points[first], points[last]);
                if (sqDistance > maxSqDistance)
                {
                    index = i;
                    maxSqDistance = sqDistance;
                }
            }

            // No point exceeds the tolerance, so every point between first and last is dropped.
            if (index < 0)
                return;

            keep[index] = true;
            // Both halves share the split point, which is already flagged.
            DouglasPeucker(points, first, index, sqTolerance, keep);
            DouglasPeucker(points, index, last, sqTolerance, keep);
        }

        private double SqDistance(T a, T b)
        {
            double dx = x(a) - x(b), dy = y(a) - y(b), dz = z(a) - z(b);
            return dx * dx + dy * dy + dz * dz;
        }

        /// <summary>Squared distance of p to the segment from a to b.</summary>
        private double SqSegmentDistance(T p, T a, T b)
        {
            double px = x(a), py = y(a), pz = z(a);
            double dx = x(b) - px, dy = y(b) - py, dz = z(b) - pz;
            var length = dx * dx + dy * dy + dz * dz;
            // A zero-length segment skips projection, giving the plain distance from p to a.
            if (length > 0)
            {
                // t is the projection of p onto the line through a and b as a fraction of the
                // segment: at most 0 leaves a as the closest point, above 1 uses b, otherwise the
                // point in between.
                var t = ((x(p) - px) * dx + (y(p) - py) * dy + (z(p) - pz) * dz) / length;
                if (t > 1)
                {
                    px = x(b); py = y(b); pz = z(b);
                }
                else if (t > 0)
                {
                    px += dx * t; py += dy * t; pz += dz * t;
                }
            }

            dx = x(p) - px; dy = y(p) - py; dz = z(p) - pz;
            return dx * dx + dy * dy + dz * dz;
        }
    }

    /// <summary>
    /// Ramer-Douglas-Peucker simplification of a path of points in the plane.
    /// </summary>
    public class Simplifier2D<T> : Simplifier3D<T>
    {
        /// <summary>
        /// Passing a constant z makes every dz zero, so all distances are planar.
        /// </summary>
        public Simplifier2D(Func<T, T, bool> equalityChecker, Func<T, double> xExtractor, Func<T, double> yExtractor)
            : base(equalityChecker, xExtractor, yExtractor, _ => 0)
        {
        }
    }
}
