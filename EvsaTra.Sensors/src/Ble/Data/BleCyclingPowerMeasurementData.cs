/*
 * Immutable holder for one decoded cycling power measurement. The constructor only copies its
 * arguments, and any field whose flag the sensor left clear arrives as null.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    public class BleCyclingPowerMeasurementData : SensorDataBase
    {
        public int? PowerW { get; }

        /// <summary>
        /// A percentage in half-percent steps, as scaled by the parser.
        /// </summary>
        public double? PedalPowerBalance { get; }

        public double? AccumulatedTorqueNm { get; }

        /// <summary>
        /// A double, although the parser reads a whole 32-bit count.
        /// </summary>
        public double? CumulativeWheelRevolutions { get; }

        public double? WheelEventTimeSeconds { get; } // resolution 1/1024 seconds

        /// <summary>
        /// A double, although the parser reads a whole 16-bit count.
        /// </summary>
        public double? CumulativeCrankRevolutions { get; }

        /// <summary>
        /// Like the wheel time, the parser passes the raw 1/1024-second counter here rather than
        /// seconds, so raw 2048 means 2 s.
        /// </summary>
        public double? CrankEventTimeSeconds { get; }

        public int? MinimumForceMagnitudeNm { get; }

        public int? MaximumForceMagnitudeNm { get; }

        /// <summary>
        /// Already divided by 32 in the parser: raw 96 is stored as 3.0.
        /// </summary>
        public double? MinimumTorquesMagnitudeNm { get; }

        public double? MaximumTorquesMagnitudeNm { get; }

        /// <summary>
        /// This angle and the maximum angle are each read from a 12-bit field in the payload.
        /// </summary>
        public uint? MinimumExtremeAngle { get; }

        public uint? MaximumExtremeAngle { get; }

        public uint? TopDeadSpotAngle { get; }

        public uint? BottomDeadSpotAngle { get; }

        /// <summary>
        /// The raw 16-bit payload value, widened to uint.
        /// </summary>
        public uint? AccumulatedEnergyKj { get; }


        public BleCyclingPowerMeasurementData(DateTimeOffset indate,
            int? powerW,
            double? pedalPowerBalance,
            double? accumulatedTorqueNm,
            double? cumulativeWheelRevolutions,
            double? wheelEventTimeSeconds,
            double? cumulativeCrankRevolutions,
            double? crankEventTimeSeconds,
            int? minimumForceMagnitudeNm,
            int? maximumForceMagnitudeNm,
            double? minimumTorquesMagnitudeNm,
            double? maximumTorquesMagnitudeNm,
            uint? minimumExtremeAngle,
            uint? maximumExtremeAngle,
            uint? topDeadSpotAngle,
            uint? bottomDeadSpotAngle,
            uint? accumulatedEnergyKj)
            : base(indate, SensorDataType.BleCyclingPower)
        {
            PowerW = powerW;
            PedalPowerBalance = pedalPowerBalance;
            AccumulatedTorqueNm = accumulatedTorqueNm;
            CumulativeWheelRevolutions = cumulativeWheelRevolutions;
            WheelEventTimeSeconds = wheelEventTimeSeconds;
            CumulativeCrankRevolutions = cumulativeCrankRevolutions;
            CrankEventTimeSeconds = crankEventTimeSeconds;
            MinimumForceMagnitudeNm = minimumForceMagnitudeNm;
            MaximumForceMagnitudeNm = maximumForceMagnitudeNm;
            MinimumTorquesMagnitudeNm = minimumTorquesMagnitudeNm;
            MaximumTorquesMagnitudeNm = maximumTorquesMagnitudeNm;
            MinimumExtremeAngle = minimumExtremeAngle;
            MaximumExtremeAngle = maximumExtremeAngle;
            TopDeadSpotAngle = topDeadSpotAngle;
            BottomDeadSpotAngle = bottomDeadSpotAngle;
            AccumulatedEnergyKj = accumulatedEnergyKj;
        }
    }
}
