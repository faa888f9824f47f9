/*
 * Computes a plain arithmetic mean over the values still held by the base queue, at most Length of
 * them; it returns 0 when empty and re-sums the queue on every call.
 */
using System.Linq;

namespace EvsaTra.Core
{
    /// <inheritdoc />
    public sealed class MovingAverage : MovingBase<double>
    {
        public MovingAverage(int length):base(length)
        {
        }

        public double Average()
        {
            double sum = 0;
            int count = 0;
            if (!values.Any())
            {
                return 0;
            }

            foreach (var value in values)
            {
                sum += value;
                count++;
            }

            return sum / count;
        }

        public override double CalcMovingValue()
        {
            return Average();
        }
    }
}
