/*
 * Feeds TrackCalculation a synthetic GPS track with one fix every two seconds and checks the
 * keyfigures it derives. The first test checks distance, speeds and ascent on a clean track. The
 * theory inserts one outlier fix and checks that it is rejected and adds nothing to the distance.
 */
using System;
using EvsaTra.Core;
using EvsaTra.Core.Utils;
using EvsaTra.Tracking;
using Microsoft.Extensions.Logging.Abstractions;
using Plugin.Geolocator.Abstractions;
using Xunit;

namespace EvsaTra.Tests.Core
{
    public class TrackCalculationTests
    {
        [Fact]
        public void KeyFiguresComeFromThePositions()
        {
            var calc = new TrackCalculation(new TrackCalculationParameters { ElevationAveragingAlgo = ElevationAveragingAlgo.Average }, NullLogger.Instance);
            var start = DateTimeOffset.Now;
            calc.StartDate = start;
            KeyfigureData data = null;
            // 24 steps of 0.0001° north (11.12 m) every 2 s: a 27 m climb in the first 9, then flat.
            for (var i = 0; i <= 24; i++)
            {
                data = calc.NewPosition(new Position(47 + i * 0.0001, 8)
                {
                    Altitude = 400 + Math.Min(i, 9) * 3, Accuracy = 5, Speed = 5.56, Timestamp = start.AddSeconds(2 * i)
                }).keyfigures;
            }

            // The expected distance is 24 × 0.0001° in radians times a 6371000 m earth radius,
            // about 266.9 m, and the average speed divides it by 24 × 2 = 48 s.
            var meters = 24 * 0.0001 * Math.PI / 180 * 6371000;
            Assert.Equal(meters, data.Get(Keyfigures.Distance).Value, 1);
            Assert.Equal(meters / 48, data.Get(Keyfigures.AverageSpeed), 3);
            Assert.Equal(5.56, data.Get(Keyfigures.CurrentSpeed));
            // Elevation is averaged, so the ascent may fall short of the raw 27 m and a band is
            // asserted; the flat tail must add no descent.
            Assert.InRange(data.Get(Keyfigures.Ascend), 22, 27);
            Assert.Equal(0, data.Get(Keyfigures.Descend));
        }

        [Theory]
        [InlineData(47.0101, 400)] // 1.1 km within 2 s: 556 m/s
        [InlineData(47.00015, 460)] // 60 m climb over 5.6 m: 85°
        public void SpikeWithGoodAccuracyIsRejected(double spikeLatitude, double spikeAltitude)
        {
            var calc = new TrackCalculation(new TrackCalculationParameters { ElevationAveragingAlgo = ElevationAveragingAlgo.Average }, NullLogger.Instance);
            var start = DateTimeOffset.Now;
            calc.StartDate = start;
            Position At(int i, double latitude, double altitude = 400) =>
                new Position(latitude, 8) { Altitude = altitude, Accuracy = 5, Timestamp = start.AddSeconds(2 * i) };

            // Two good fixes give the calculation an earlier position to judge the spike against.
            calc.NewPosition(At(0, 47));
            calc.NewPosition(At(1, 47.0001));
            // A null newLocation marks the fix as rejected even though its 5 m accuracy looks
            // good.
            Assert.Null(calc.NewPosition(At(2, spikeLatitude, spikeAltitude)).newLocation);
            var data = calc.NewPosition(At(3, 47.0002)).keyfigures;

            // The accepted fixes at 47, 47.0001 and 47.0002 span 2 × 0.0001°, about 22.2 m, so any
            // distance taken from the spike would break the equality.
            Assert.Equal(2 * 0.0001 * Math.PI / 180 * 6371000, data.Get(Keyfigures.Distance).Value, 1);
        }
    }
}
