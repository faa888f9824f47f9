/*
 * Checks that EvsaTraSensorData derives rates from two consecutive readings chained with With:
 * crank speed from cycling speed and cadence data, and step cadence from pedometer counts.
 */
using System;
using EvsaTra.Sensors;
using EvsaTra.Sensors.Ble;
using EvsaTra.Sensors.Ble.Data;
using EvsaTra.Sensors.Native;
using Xunit;

namespace EvsaTra.Tests.Sensors
{
    public class EvsaTraSensorDataTests
    {
        [Fact]
        public void CrankRpm_FromConsecutiveReadings_AcrossRollover()
        {
            // crank revs 0xFFFF -> 0x0001, event time 0xFC00 -> 0x0400 (1/1024 s): 2 revs in 2 s
            var csc = CharacteristicType.CyclingSpeedAndCadenceMeasurement;
            var data = new EvsaTraSensorData()
                .With(CharacteristicsParserTests.Parse<BleCscMeasurementData>(csc, 0x02, 0xFF, 0xFF, 0x00, 0xFC))
                .With(CharacteristicsParserTests.Parse<BleCscMeasurementData>(csc, 0x02, 0x01, 0x00, 0x00, 0x04));

            // The count going from 0xFFFF to 0x0001 wraps to 2 revolutions, and the time wraps as
            // 0x0400 + 0x10000 − 0xFC00 = 2048 ticks of 1/1024 s, which is 2 s, so the result is
            // 60 rpm.
            Assert.Equal(2, data.BleCyclingSpeedAndCadence.CrankDurationSeconds);
            Assert.Equal(60, data.BleCyclingSpeedAndCadence.CrankRpm);
            // Flags 0x02 carry crank data only, so no wheel rate can be derived.
            Assert.Null(data.BleCyclingSpeedAndCadence.WheelRpm);
        }

        [Fact]
        public void PedometerCadence_FromConsecutiveReadings()
        {
            var start = DateTimeOffset.Now;
            var data = new EvsaTraSensorData()
                .With(new NativePedometerData(start, 1000))
                .With(new NativePedometerData(start.AddSeconds(30), 1080));

            Assert.Equal(80ul, data.NativePedometer.Steps);
            // 80 steps in 30 s give 160 steps per minute.
            Assert.Equal(160, data.NativePedometer.Cadence);
        }
    }
}
