/*
 * Checks that MovingAverage keeps only its last Length values.
 */
using EvsaTra.Core;
using Xunit;

namespace EvsaTra.Tests.Core
{
    public class MovingAverageTests
    {
        [Fact]
        public void MovingAverage_AveragesOnlyTheLastLengthValues()
        {
            var average = new MovingAverage(3);
            foreach (var value in new[] { 100.0, 1, 2, 3 })
                average.Add(value);

            // With length 3 the first value, 100, drops out, which leaves (1+2+3)/3 = 2, and Count
            // stops at 3.
            Assert.Equal(2, average.CalcMovingValue(), 6);
            Assert.Equal(3, average.Count);
        }
    }
}
