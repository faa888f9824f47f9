/*
 * Feeds raw Bluetooth GATT measurement bytes to CharacteristicsParser and checks the decoded
 * fields for heart rate, cycling speed and cadence, cycling power, running speed and cadence, and
 * temperature. Multi-byte values are little-endian, and a leading flags field decides which
 * optional fields follow. The Parse helper also asserts the result type, and the sensor data tests
 * call it too.
 */
using System;
using EvsaTra.Sensors.Ble;
using EvsaTra.Sensors.Ble.Data;
using Xunit;

namespace EvsaTra.Tests.Sensors
{
    public class CharacteristicsParserTests
    {
        internal static T Parse<T>(CharacteristicType type, params byte[] data) =>
            Assert.IsType<T>(CharacteristicsParser.ParseCharacteristicsData(type, data, DateTimeOffset.Now));

        [Fact]
        public void HeartRate_8BitValueWithRrIntervals()
        {
            // flags: contact supported + detected, RR present; 72 bpm; RR 1024, 800
            var hr = Parse<BleHeartRateMeasurementData>(CharacteristicType.HeartRateMeasurement,
                0x16, 72, 0x00, 0x04, 0x20, 0x03);

            // The RR bytes 0x00,0x04 and 0x20,0x03 read little-endian as 1024 and 800.
            Assert.Equal(72u, hr.BeatsPerMinute);
            Assert.Null(hr.EnergyConsumptionKj);
            Assert.Equal(new uint?[] { 1024, 800 }, hr.RrIntervals);
        }

        [Fact]
        public void HeartRate_16BitValueWithEnergy()
        {
            // Flags 0x09 select a 16-bit rate and an energy field, so 0x2C,0x01 is 300 bpm and
            // 0xE8,0x03 is 1000 kJ, and with no RR bit set there are no intervals.
            var hr = Parse<BleHeartRateMeasurementData>(CharacteristicType.HeartRateMeasurement,
                0x09, 0x2C, 0x01, 0xE8, 0x03);

            Assert.Equal(300u, hr.BeatsPerMinute);
            Assert.Equal(1000u, hr.EnergyConsumptionKj);
            Assert.Null(hr.RrIntervals);
        }

        [Fact]
        public void HeartRate_DiscardedWithoutSkinContact()
        {
            // Flags 0x04 report skin contact as supported but not detected, so the rate is dropped
            // to null.
            var hr = Parse<BleHeartRateMeasurementData>(CharacteristicType.HeartRateMeasurement, 0x04, 72);

            Assert.Null(hr.BeatsPerMinute);
        }

        [Fact]
        public void CyclingSpeedAndCadence_WheelAndCrank()
        {
            // Flags 0x03 place a 32-bit wheel count (45 23 01 00 = 0x12345) and a 16-bit time
            // ahead of a 16-bit crank count (02 01 = 0x102) and its time (00 08 = 2048).
            var csc = Parse<BleCscMeasurementData>(CharacteristicType.CyclingSpeedAndCadenceMeasurement,
                0x03, 0x45, 0x23, 0x01, 0x00, 0x00, 0x04, 0x02, 0x01, 0x00, 0x08);

            Assert.Equal(0x12345u, csc.CumulativeWheelRevolutions);
            Assert.Equal((ushort) 1024, csc.WheelEventTimeSecondsX1024);
            Assert.Equal((ushort) 0x102, csc.CumulativeCrankRevolutions);
            Assert.Equal((ushort) 2048, csc.CrankEventTimeSecondsX1024);
        }

        [Fact]
        public void CyclingPower_WithBalanceCrankAnglesAndEnergy()
        {
            // flags 0x0921: balance, crank data, extreme angles (12 bit max 300, min 120), energy
            var cp = Parse<BleCyclingPowerMeasurementData>(CharacteristicType.CyclingPowerMeasurement,
                0x21, 0x09, 0xFA, 0x00, 0x64, 0x10, 0x00, 0x00, 0x04, 0x2C, 0x81, 0x07, 0x02, 0x01);

            // Power 0xFA,0x00 is 250 W, and the balance byte 0x64 (100) counts in half-percent
            // units, which gives 50.
            Assert.Equal(250, cp.PowerW);
            Assert.Equal(50, cp.PedalPowerBalance);
            Assert.Equal(16, cp.CumulativeCrankRevolutions);
            Assert.Equal(1024, cp.CrankEventTimeSeconds);
            // The angle bytes 0x2C,0x81,0x07 pack two 12-bit values: the low 12 bits, 0x12C = 300,
            // and the high 12 bits, 0x078 = 120.
            Assert.Equal(300u, cp.MaximumExtremeAngle);
            Assert.Equal(120u, cp.MinimumExtremeAngle);
            Assert.Equal(258u, cp.AccumulatedEnergyKj);
            Assert.Null(cp.CumulativeWheelRevolutions);
        }

        [Fact]
        public void RunningSpeedAndCadence_WithStrideAndTotalDistance()
        {
            // Speed 0x0380 = 896 in units of 1/256 m/s is 3.5, stride 0x007D = 125 cm is 1.25 m,
            // and distance 0x000186A0 = 100000 in tenths of a metre is 10000 m.
            var rsc = Parse<BleRscMeasurementData>(CharacteristicType.RunningSpeedAndCadenceMeasurement,
                0x03, 0x80, 0x03, 180, 0x7D, 0x00, 0xA0, 0x86, 0x01, 0x00);

            Assert.Equal(3.5, rsc.SpeedMetersPerSecond);
            Assert.Equal(180u, rsc.Cadence);
            Assert.Equal(1.25, rsc.StrideLengthMeters);
            Assert.Equal(10000, rsc.TotalDistanceMeters);
        }

        [Fact]
        public void Temperature_Ieee11073FloatWithTimeStampAndType()
        {
            // 365 * 10^-1 °C, then a 7 byte time stamp, then type 2 (body)
            var t = Parse<BleTemperatureMeasurementData>(CharacteristicType.TemperatureMeasurement,
                0x06, 0x6D, 0x01, 0x00, 0xFF, 0xE8, 0x07, 5, 6, 7, 8, 9, 0x02);

            // Mantissa 0x00016D = 365 with exponent 0xFF = −1 gives 36.5 °C, and 36.5 × 9/5 + 32 =
            // 97.7 °F.
            Assert.Equal(36.5, t.Celsius.Value, 3);
            Assert.Equal(97.7, t.Fahrenheit.Value, 3);
            Assert.Equal(BleTemperatureType.Body, t.TemperatureType);
        }

        [Fact]
        public void TruncatedData_GivesNull()
        {
            // Flag 0x01 promises a 4-byte wheel count and a 2-byte time, but only two bytes
            // follow.
            Assert.Null(CharacteristicsParser.ParseCharacteristicsData(
                CharacteristicType.CyclingSpeedAndCadenceMeasurement, new byte[] { 0x01, 0x45, 0x23 }, DateTimeOffset.Now));
        }
    }
}
