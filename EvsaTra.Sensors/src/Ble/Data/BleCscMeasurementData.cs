/*
 * Holds one cycling speed and cadence measurement as raw cumulative counters and 1/1024-second
 * event times, plus rates derived afterwards. CalculateRates fills the duration and RPM properties
 * from the previous measurement; until then, or when either measurement lacks a block, they stay
 * null.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    public class BleCscMeasurementData : SensorDataBase
    {
        public uint? CumulativeWheelRevolutions { get; }

        public ushort? CumulativeCrankRevolutions { get; }
        public ushort? WheelEventTimeSecondsX1024 { get; }
        public ushort? CrankEventTimeSecondsX1024 { get; }

        /// <summary>
        /// A block counts as present only when both its counter and its event time are set; the
        /// parser always sets them together.
        /// </summary>
        public bool IsWheelDataPresent => CumulativeWheelRevolutions != null && WheelEventTimeSecondsX1024 != null;
        public bool IsCrankDataPresent => CumulativeCrankRevolutions != null && CrankEventTimeSecondsX1024 != null;

        public double? WheelDurationSeconds { get; private set; }
        public double? WheelRpm { get; private set; }
        public double? CrankDurationSeconds { get; private set; }
        public double? CrankRpm { get; private set; }

        public BleCscMeasurementData(DateTimeOffset indate,
            uint? cumulativeWheelRevolutions,
            ushort? wheelEventTimeSecondsX1024,
            ushort? cumulativeCrankRevolutions,
            ushort? crankEventTimeSecondsX1024) : base(indate, SensorDataType.BleCyclingSpeedAndCadence)
        {
            CumulativeWheelRevolutions = cumulativeWheelRevolutions;
            WheelEventTimeSecondsX1024 = wheelEventTimeSecondsX1024;
            CumulativeCrankRevolutions = cumulativeCrankRevolutions;
            CrankEventTimeSecondsX1024 = crankEventTimeSecondsX1024;
        }

        /// <summary>Rates since the previous measurement; counters and event times (1/1024 s) roll over.</summary>
        internal void CalculateRates(BleCscMeasurementData previous)
        {
            // Unsigned subtraction lets the 32-bit wheel count wrap, so going from 4294967295 to 1
            // yields 2 in an unchecked context. Crank counts are 16-bit, so their difference is
            // cast to ushort to wrap at 65536, e.g. 65534 to 5 gives 7.
            if (IsWheelDataPresent && previous?.IsWheelDataPresent == true)
                (WheelDurationSeconds, WheelRpm) = Rate(CumulativeWheelRevolutions.Value - previous.CumulativeWheelRevolutions.Value,
                    WheelEventTimeSecondsX1024.Value - previous.WheelEventTimeSecondsX1024.Value);
            if (IsCrankDataPresent && previous?.IsCrankDataPresent == true)
                (CrankDurationSeconds, CrankRpm) = Rate((ushort) (CumulativeCrankRevolutions.Value - previous.CumulativeCrankRevolutions.Value),
                    CrankEventTimeSecondsX1024.Value - previous.CrankEventTimeSecondsX1024.Value);
        }

        private static (double?, double?) Rate(uint revolutions, int ticks)
        {
            // Casting the tick difference to ushort handles event-time rollover. For example,
            // previous 65000 and current 500 give -64500, which casts to 1036, about 1.012 s; with
            // 2 revolutions that is 2 * 60 / 1.012 ≈ 118.6 RPM. Equal event times give 0 s, and
            // the RPM is then null rather than the result of a division by zero.
            var seconds = (ushort) ticks / 1024.0;
            return (seconds, seconds > 0 ? revolutions * 60 / seconds : null);
        }
    }
}
