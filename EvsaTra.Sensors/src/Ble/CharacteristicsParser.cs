/*
 * Turns raw Bluetooth LE GATT notification payloads into typed measurement objects.
 * ParseCharacteristicsData dispatches on the characteristic UUID to one parser per measurement.
 * Each parser wraps the bytes in a BitArray, reads the flag bits at the start, then moves a bit
 * offset forward through the mandatory value and each optional field the flags announce, reading
 * through BitArrayConverter. Because each optional field's position depends on all earlier flags,
 * fields must be read in the order the layout defines. A payload that is null, empty or too short
 * for any announced field yields null rather than a partial result, and the caller's timestamp is
 * stamped on every result.
 */
using System;
using System.Collections;
using EvsaTra.Sensors.Ble.Data;

namespace EvsaTra.Sensors.Ble
{
    public static class CharacteristicsParser
    {
        /// <summary>
        /// Returns null for any type without a parser here, including BatteryLevel, Battery and
        /// DeviceInformation, so callers must handle null both for those types and for malformed
        /// payloads.
        /// </summary>
        public static SensorDataBase ParseCharacteristicsData(CharacteristicType characteristicType, byte[] data,
            DateTimeOffset now)
        {
            switch (characteristicType)
            {
                case CharacteristicType.TemperatureMeasurement:
                    return ParseTemperatureMeasurementData(data, now);

                case CharacteristicType.HeartRateMeasurement:
                    return ParseHeartRateMeasurement(data, now);

                case CharacteristicType.RunningSpeedAndCadenceMeasurement:
                    return ParseRunningSpeedAndCadenceMeasurement(data, now);

                case CharacteristicType.CyclingSpeedAndCadenceMeasurement:
                    return ParseCyclingSpeedAndCadenceMeasurement(data, now);

                case CharacteristicType.CyclingPowerMeasurement:
                    return ParseCyclingPowerMeasurement(data, now);

                default:
                    return null;
            }
        }

        /// <summary>
        /// True when count bits starting at offset lie inside the array. For example, 7 bytes give
        /// 56 bits, so offset 8 with count 48 passes and offset 16 with count 48 fails. Parsers
        /// call it before each read so that a truncated payload returns null instead of reading
        /// past the end.
        /// </summary>
        private static bool HasBits(BitArray bits, int offset, int count)
        {
            return offset >= 0 && count >= 0 && offset + count <= bits.Count;
        }

        /// <summary>
        /// Reads the cycling power layout: two flag bytes, a mandatory 16-bit power value, then
        /// optional blocks in a fixed order. Two bytes pass the first length check, but with no
        /// power bits the check below still returns null, so four bytes is the practical minimum.
        /// </summary>
        private static BleCyclingPowerMeasurementData ParseCyclingPowerMeasurement(byte[] data, DateTimeOffset now)
        {
            // See: https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.cycling_power_measurement.xml
            var index = 0;
            if (data == null || data.Length < 2)
            {
                return null;
            }

            // new BitArray(byte[]) puts the least significant bit of each byte first, so bit n of
            // the array is bit n % 8 of byte n / 8; flag tests on data[] and reads from bits
            // therefore address the same bits.
            var bits = new BitArray(data);

            // First flag byte: bit 0 pedal balance, bit 2 accumulated torque, bits 4 and 5 wheel
            // and crank revolution data, bits 6 and 7 extreme force and torque magnitudes; bits 1
            // and 3 feed the two reference enums.
            var isPedalPowerBalancePresent = (data[index] & 0x01) > 0;
            var pedalPowerBalanceReference =
                (PedalPowerBalanceReference) ((data[index] & 0x02) & 0x000000000000000000);
            var isAccumulatedTorquePresent = (data[index] & 0x04) > 0;
            var accumulatedTorqueSource = (AccumulatedTorqueSource) ((data[index] & 0x08) & 0x000000000000000000);
            var isWheelRevolutionDataPresent = (data[index] & 0x10) > 0;
            var isCrankRevolutionDataPresent = (data[index] & 0x20) > 0;
            var isExtremeForceMagnitudesPresent = (data[index] & 0x40) > 0;
            var isExtremeTorqueMagnitudesPresent = (data[index] & 0x80) > 0;

            // index counts bits, not bytes, so adding 8 moves to the second flag byte, and
            // data[index / 8] then reads data[1].
            index += 8;

            // Second flag byte: bits 0 to 3 announce extreme angles, top and bottom dead spot
            // angles, and accumulated energy.
            var isExtremeAnglesPresent = (data[index / 8] & 0x01) > 0;
            var isTopDeadSpotAnglesPresent = (data[index / 8] & 0x02) > 0;
            var isBottomDeadSpotAnglesPresent = (data[index / 8] & 0x04) > 0;
            var isAccumulatedEnergyPresent = (data[index / 8] & 0x08) > 0;
            var isOffsetCompensationIndicator = (data[index / 8] & 0x10) > 0;
            index += 8;

            int? instantaneousPowerW = null;
            double? pedalPowerBalance = null;
            double? accumulatedTorqueNm = null;
            double? cumulativeWheelRevolutions = null;
            ushort? wheelEventTimeSecondsX1024 = null;
            double? cumulativeCrankRevolutions = null;
            ushort? crankEventTimeSecondsX1024 = null;
            int? minimumForceMagnitudeNm = null;
            int? maximumForceMagnitudeNm = null;
            double? minimumTorquesMagnitudeNm = null;
            double? maximumTorquesMagnitudeNm = null;
            ushort? minimumExtremeAngle = null;
            ushort? maximumExtremeAngle = null;
            ushort? topDeadSpotAngle = null;
            ushort? bottomDeadSpotAngle = null;
            ushort? accumulatedEnergyKj = null;

            // index is now 16, the first bit after both flag bytes. Power is mandatory, so without
            // its 16 bits the whole measurement is dropped.
            if (!HasBits(bits, index, 16))
            {
                return null;
            }

            instantaneousPowerW = BitArrayConverter.ConvertInt(bits, index, 16); // sint16
            index += 16;

            if (isPedalPowerBalancePresent)
            {
                if (!HasBits(bits, index, 8))
                {
                    return null;
                }

                // Example: raw 101 gives 50.5 percent.
                pedalPowerBalance = BitArrayConverter.ConvertUInt8(bits, index) / 2.0; // UInt8, 1/2 percent
                index += 8;
            }

            if (isAccumulatedTorquePresent)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                // Example: raw 64 gives 2.0 Nm.
                accumulatedTorqueNm = BitArrayConverter.ConvertUInt16(bits, index) / 32.0; // UInt16, 1/32 Newton Meters
                index += 16;
            }

            if (isWheelRevolutionDataPresent)
            {
                // 48 bits covers the 32-bit revolution count plus the 16-bit event time; both are
                // checked together so that neither is read alone.
                if (!HasBits(bits, index, 48))
                {
                    return null;
                }

                cumulativeWheelRevolutions = BitArrayConverter.ConvertUInt32(bits, index); // UInt32, Revolutions
                index += 32;
                wheelEventTimeSecondsX1024 = BitArrayConverter.ConvertUInt16(bits, index); // UInt16, 1/1024 second
                index += 16;
            }

            if (isCrankRevolutionDataPresent)
            {
                if (!HasBits(bits, index, 32))
                {
                    return null;
                }

                // Crank data is a 16-bit count plus a 16-bit time, hence the 32-bit check; both
                // are kept raw, and no rates are derived here.
                cumulativeCrankRevolutions = BitArrayConverter.ConvertUInt16(bits, index); // UInt16, Revolutions
                index += 16;
                crankEventTimeSecondsX1024 = BitArrayConverter.ConvertUInt16(bits, index); // UInt16, 1/1024 second
                index += 16;
            }

            if (isExtremeForceMagnitudesPresent)
            {
                if (!HasBits(bits, index, 32))
                {
                    return null;
                }

                // For force, torque and angles the maximum comes before the minimum in the
                // payload; swapping the reads would swap the values.
                maximumForceMagnitudeNm =
                    BitArrayConverter.ConvertInt(bits, index, 16); // value in Newtons, resolution 1
                index += 16;
                minimumForceMagnitudeNm = BitArrayConverter.ConvertInt(bits, index, 16);
                index += 16;
            }

            if (isExtremeTorqueMagnitudesPresent)
            {
                if (!HasBits(bits, index, 32))
                {
                    return null;
                }

                maximumTorquesMagnitudeNm =
                    BitArrayConverter.ConvertInt(bits, index, 16) / 32.0; // value in Newtons, resolution 1/32
                index += 16;
                minimumTorquesMagnitudeNm = BitArrayConverter.ConvertInt(bits, index, 16) / 32.0;
                index += 16;
            }

            if (isExtremeAnglesPresent)
            {
                if (!HasBits(bits, index, 24))
                {
                    return null;
                }

                // Two 12-bit angles share 24 bits, so index moves by 12 rather than by whole
                // bytes. Later fields can start mid-byte, which the bit offset handles.
                maximumExtremeAngle = BitArrayConverter.ConvertUInt12(bits, index);
                index += 12;
                minimumExtremeAngle = BitArrayConverter.ConvertUInt12(bits, index);
                index += 12;
            }

            if (isTopDeadSpotAnglesPresent)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                topDeadSpotAngle = BitArrayConverter.ConvertUInt16(bits, index);
                index += 16;
            }

            if (isBottomDeadSpotAnglesPresent)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                bottomDeadSpotAngle = BitArrayConverter.ConvertUInt16(bits, index);
                index += 16;
            }

            if (isAccumulatedEnergyPresent)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                // Kept as the raw 16-bit kilojoule value; the constructor widens it to uint?.
                accumulatedEnergyKj = BitArrayConverter.ConvertUInt16(bits, index);
                index += 16;
            }

            // Fields whose flag was clear stay null, so consumers can tell an absent field from a
            // zero value.
            return new BleCyclingPowerMeasurementData(now,
                instantaneousPowerW,
                pedalPowerBalance,
                accumulatedTorqueNm,
                cumulativeWheelRevolutions,
                wheelEventTimeSecondsX1024,
                cumulativeCrankRevolutions,
                crankEventTimeSecondsX1024,
                minimumForceMagnitudeNm,
                maximumForceMagnitudeNm,
                minimumTorquesMagnitudeNm,
                maximumTorquesMagnitudeNm,
                minimumExtremeAngle,
                maximumExtremeAngle,
                topDeadSpotAngle,
                bottomDeadSpotAngle,
                accumulatedEnergyKj);
        }

        /// <summary>
        /// Maps the one-byte temperature type codes 1 to 9 onto the enum; 0 and anything above 9
        /// become Unspecified rather than failing. The caller checks that 8 bits are available
        /// before calling.
        /// </summary>
        private static BleTemperatureType ParseTemperatureType(BitArray bits, int offset)
        {
            var value = BitArrayConverter.ConvertUInt8(bits, offset);

            switch (value)
            {
                case 0x01:
                    return BleTemperatureType.Armpit;

                case 0x02:
                    return BleTemperatureType.Body;

                case 0x03:
                    return BleTemperatureType.Ear;

                case 0x04:
                    return BleTemperatureType.Finger;

                case 0x05:
                    return BleTemperatureType.GastroIntestinalTract;

                case 0x06:
                    return BleTemperatureType.Mouth;

                case 0x07:
                    return BleTemperatureType.Rectum;

                case 0x08:
                    return BleTemperatureType.Toe;

                case 0x09:
                    return BleTemperatureType.Tympanum;

                default:
                    return BleTemperatureType.Unspecified;
            }
        }

        /// <summary>
        /// Layout is a flag byte (bit 0 stride length, bit 1 total distance), a mandatory 16-bit
        /// speed and 8-bit cadence, then the optional fields. At least four bytes are needed,
        /// otherwise null is returned.
        /// </summary>
        public static BleRscMeasurementData ParseRunningSpeedAndCadenceMeasurement(byte[] data, DateTimeOffset now)
        {
            // See: https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.rsc_measurement.xml
            var offset = 0;
            if (data == null || data.Length < 1)
            {
                return null;
            }

            var bits = new BitArray(data);

            var isStrideLengthPresent = bits.Get(offset + 0);
            var isTotalDistancePresent = bits.Get(offset + 1);
            offset += 8;

            double? speedMps = null;
            int? cadenceRpm = null;
            double? strideLengthMeters = null;
            double? totalDistanceMeters = null;


            // Speed and cadence are mandatory and are checked together: 16 + 8 = 24 bits.
            if (!HasBits(bits, offset, 24))
            {
                return null;
            }

            // Example: raw 768 gives 3.0 m/s.
            speedMps = BitArrayConverter.ConvertUInt16(bits, offset) / 256.0; // UInt16 256 m/s
            offset += 16;

            cadenceRpm = BitArrayConverter.ConvertUInt8(bits, offset);
            offset += 8;

            if (isStrideLengthPresent)
            {
                if (!HasBits(bits, offset, 16))
                {
                    return null;
                }

                // Stride length arrives in centimetres: raw 120 gives 1.2 m.
                strideLengthMeters = BitArrayConverter.ConvertUInt16(bits, offset) / 100.0;
                offset += 16;
            }

            if (isTotalDistancePresent)
            {
                if (!HasBits(bits, offset, 32))
                {
                    return null;
                }

                // Distance arrives in decimetres: raw 12345 gives 1234.5 m.
                totalDistanceMeters = BitArrayConverter.ConvertUInt32(bits, offset) / 10.0;
                offset += 32;
            }

            return new BleRscMeasurementData(now, speedMps, (uint?) cadenceRpm, strideLengthMeters, totalDistanceMeters);
        }

        /// <summary>
        /// Flag byte: bit 0 selects an 8- or 16-bit heart rate, bits 1 and 2 give sensor contact,
        /// bit 3 announces energy expended, and bit 4 announces RR intervals. Values follow the
        /// flags in that order, so two bytes are the minimum.
        /// </summary>
        public static BleHeartRateMeasurementData ParseHeartRateMeasurement(byte[] data, DateTimeOffset now)
        {
            var index = 0;
            if (data == null || data.Length < 1)
            {
                return null;
            }

            var bits = new BitArray(data);

            var isHeartRate16Bit = bits.Get(index);
            // Contact state uses bit 1 as the low bit and bit 2 as the high bit of a value from 0
            // to 3. Flags 0x04 give 2 (SupportedAndNotDetected) and 0x06 give 3
            // (SupportedAndDetected), matching the enum's declaration order.
            var sensorContactState = (SensorContactState) (((data[index] >> 1) & 1) | (((data[index] >> 2) & 1) << 1));
            var isEnergyExpendedPresent = bits.Get(index + 3);
            var isRrIntervalPresent = bits.Get(index + 4);
            index += 8;

            uint? heartRateBpm = null;
            uint? energyConsumptionKj = null;
            uint?[] rrIntervals = null;

            if (isHeartRate16Bit)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                heartRateBpm = BitArrayConverter.ConvertUInt16(bits, index);
                index += 16;
            }
            else
            {
                if (!HasBits(bits, index, 8))
                {
                    return null;
                }

                heartRateBpm = BitArrayConverter.ConvertUInt8(bits, index);
                index += 8;
            }

            // Only the rate is dropped; energy expended and RR intervals are still parsed and
            // returned.
            if (sensorContactState == SensorContactState.SupportedAndNotDetected)
            {
                // rate is bogus because sensor contact state is not on skin, discard.
                heartRateBpm = null;
            }

            if (isEnergyExpendedPresent)
            {
                if (!HasBits(bits, index, 16))
                {
                    return null;
                }

                energyConsumptionKj = BitArrayConverter.ConvertUInt16(bits, index);
                index += 16;
            }

            if (isRrIntervalPresent)
            {
                // Every remaining whole 16-bit word is an RR interval. A 6-byte payload with an
                // 8-bit rate and no energy leaves 48 - 16 = 32 bits, which gives two intervals,
                // and a trailing odd byte is ignored. Values stay raw, and the array stays null
                // when bit 4 is clear.
                var amountOfRrIntervals = (bits.Count - index) / 16; // 2 bytes each
                rrIntervals = new uint?[amountOfRrIntervals];
                for (var i = 0; i < amountOfRrIntervals; i++)
                {
                    var value = BitArrayConverter.ConvertUInt16(bits, index);
                    index += 16;

                    rrIntervals[i] = value;
                }
            }

            return new BleHeartRateMeasurementData(now, heartRateBpm, energyConsumptionKj, rrIntervals);
        }

        /// <summary>
        /// Example: 37.0 °C gives 37 * 1.8 + 32 = 98.6 °F; ConvertFahrenheitToCelsius below is the
        /// inverse.
        /// </summary>
        private static double ConvertCelsiusToFahrenheit(double celsius)
        {
            return (celsius * 1.8) + 32;
        }

        private static double ConvertFahrenheitToCelsius(double fahrenheit)
        {
            return (fahrenheit - 32) / 1.8;
        }

        /// <summary>
        /// Flag byte: bit 0 marks Fahrenheit, bit 1 a timestamp and bit 2 a type byte. A 32-bit
        /// temperature always follows the flags, so at least five bytes are required.
        /// </summary>
        public static BleTemperatureMeasurementData ParseTemperatureMeasurementData(byte[] data, DateTimeOffset now)
        {
            // See: https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.temperature_measurement.xml
            var index = 0;
            if (data == null || data.Length < 1)
            {
                return null;
            }

            var bits = new BitArray(data);

            var isFahrenheit = bits.Get(index + 0);
            var isTimeStampPresent = bits.Get(index + 1);
            var isTypePresent = bits.Get(index + 2);
            index += 8;

            double? celsius = null;
            double? fahrenheit = null;
            BleTemperatureType? temperatureType = null;

            if (!HasBits(bits, index, 32))
            {
                return null;
            }

            // The unit the sensor sends is stored as read and the other unit is computed, so both
            // are set whenever a result is returned. The value is narrowed to float before
            // conversion, so the computed unit has float precision.
            if (isFahrenheit)
            {
                fahrenheit = BitArrayConverter.ConvertFloat32BitIeee11073(bits, index);
                celsius = ConvertFahrenheitToCelsius((float) fahrenheit);
            }
            else
            {
                celsius = BitArrayConverter.ConvertFloat32BitIeee11073(bits, index);
                fahrenheit = ConvertCelsiusToFahrenheit((float) celsius);
            }

            index += 32;
            // The 7-byte timestamp is skipped, not parsed; only its width matters, because it
            // shifts where the type byte sits. The skip has no length check of its own, but the
            // type check below covers those bytes because index already includes them.
            if (isTimeStampPresent) index += 56; // date time, 7 bytes

            if (isTypePresent)
            {
                if (!HasBits(bits, index, 8))
                {
                    return null;
                }

                temperatureType = ParseTemperatureType(bits, index);
            }

            return new BleTemperatureMeasurementData(now, celsius, fahrenheit, temperatureType);
        }

        /// <summary>
        /// Flag bit 0 announces wheel data (32-bit revolutions and a 16-bit event time) and bit 1
        /// announces crank data (16-bit revolutions and a 16-bit event time). Returns null when
        /// neither flag is set, and also when an announced block is truncated.
        /// </summary>
        public static BleCscMeasurementData ParseCyclingSpeedAndCadenceMeasurement(byte[] data, DateTimeOffset now)
        {
            // See: https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.csc_measurement.xml
            var offset = 0;
            if (data == null || data.Length < 1)
            {
                return null;
            }

            var bits = new BitArray(data);

            var isWheelRevolutionDataPresent = bits.Get(offset + 0);
            var isCrankRevolutionDataPresent = bits.Get(offset + 1);
            offset += 8;

            uint? cumulativeWheelRevolutions = null;
            ushort? wheelEventTimeSecondsX1024 = null;
            ushort? cumulativeCrankRevolutions = null;
            ushort? crankEventTimeSecondsX1024 = null;

            if (isWheelRevolutionDataPresent || isCrankRevolutionDataPresent)
            {
                if (isWheelRevolutionDataPresent)
                {
                    if (!HasBits(bits, offset, 48))
                    {
                        return null;
                    }

                    cumulativeWheelRevolutions = BitArrayConverter.ConvertUInt32(bits, offset);
                    offset += 32;
                    wheelEventTimeSecondsX1024 = BitArrayConverter.ConvertUInt16(bits, offset);
                    offset += 16;
                }

                if (isCrankRevolutionDataPresent)
                {
                    if (!HasBits(bits, offset, 32))
                    {
                        return null;
                    }

                    cumulativeCrankRevolutions = BitArrayConverter.ConvertUInt16(bits, offset);
                    offset += 16;
                    crankEventTimeSecondsX1024 = BitArrayConverter.ConvertUInt16(bits, offset);
                }

                // Values are raw counters; BleCscMeasurementData.CalculateRates derives durations
                // and RPM from two consecutive measurements.
                return new BleCscMeasurementData(now,
                    cumulativeWheelRevolutions,
                    wheelEventTimeSecondsX1024,
                    cumulativeCrankRevolutions,
                    crankEventTimeSecondsX1024);
            }

            return null;
        }


        private enum AccumulatedTorqueSource
        {
            Wheel,
            Crank
        }

        /// <summary>
        /// Declaration order gives the values 0 to 3 that ParseHeartRateMeasurement decodes from
        /// the two contact bits. Reordering the members would change how readings are read,
        /// including which state discards the heart rate.
        /// </summary>
        public enum SensorContactState
        {
            NotSupported,
            NotSupported2,
            SupportedAndNotDetected,
            SupportedAndDetected
        }

        private enum PedalPowerBalanceReference
        {
            Unknown,
            Left
        }
    }
}
