using System.Linq;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Core
{
    /// <summary>
    /// Moving average of the altitudes of the last positions.
    /// </summary>
    public sealed class MovingAverageElevation : MovingBase<Position>
    {
        public MovingAverageElevation(int length) : base(length)
        {
        }

        /// <summary>Keeps the position as it is when added: its altitude is smoothed afterwards.</summary>
        public override void Add(Position value) => base.Add(new Position(value));

        public double Average() => values.Any() ? values.Average(p => p.Altitude) : 0;

        /// <summary>Newer positions weigh more: the i-th oldest weighs i.</summary>
        public double AverageWeighted() =>
            values.Any() ? values.Select((p, i) => p.Altitude * (i + 1)).Sum() / values.Select((p, i) => (double)(i + 1)).Sum() : 0;

        /// <summary>Positions weigh by how exact their altitude is: 1 / accuracy² (an accuracy under 1 m counts as 1 m).</summary>
        public double AverageWeightedByTolerance()
        {
            if (!values.Any()) return 0;
            var weights = values.Select(p => 1 / System.Math.Pow(System.Math.Max(p.AltitudeAccuracy, 1), 2)).ToList();
            return values.Select((p, i) => p.Altitude * weights[i]).Sum() / weights.Sum();
        }

        public override Position CalcMovingValue() => values.LastOrDefault();
    }
}
