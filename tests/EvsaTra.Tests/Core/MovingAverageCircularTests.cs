/*
 * Tests the circular moving average over a window of the last N values, both in degrees and on a
 * 24-unit scale.
 */
using EvsaTra.Core;
using Xunit;

namespace EvsaTra.Tests.Core
{
    public class MovingAverageCircularTests
    {
        [Fact]
        public void AveragesAnglesAcrossZero_OverTheLastLengthValues()
        {
            var average = new MovingAverageCircular(2);
            foreach (var value in new[] { 90.0, 350, 10 })
                average.Add(value);

            // Only 350 and 10 stay in a window of 2, and their circular mean is 0, where a plain
            // mean would give 180.
            Assert.Equal(0, average.CalcMovingValue(), 6);
        }

        [Fact]
        public void MappedAverage_StaysInTheUnitRange()
        {
            var hours = new MovingAverageCircular(4, 0, 24);
            hours.Add(23);
            hours.Add(22);

            // Mapped onto a 0 to 24 circle, 23 and 22 average to 22.5.
            Assert.Equal(22.5, hours.CalcMovingValue(), 6);
        }
    }
}
