using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Native
{
    public class NativePedometerData : SensorDataBase
    {
        /// <summary>
        /// Steps counted by the device (since its start).
        /// </summary>
        public ulong CumulativeSteps { get; }

        /// <summary>
        /// Steps since the previous reading, taken in <see cref="DurationSeconds"/>.
        /// </summary>
        public ulong? Steps { get; private set; }

        public double? DurationSeconds { get; private set; }

        /// <summary>
        /// Steps per minute
        /// </summary>
        public double? Cadence => DurationSeconds > 0 ? Steps * 60 / DurationSeconds : null;

        public NativePedometerData(DateTimeOffset indate, ulong cumulativeSteps)
            : base(indate, SensorDataType.NativeStepCounter)
        {
            CumulativeSteps = cumulativeSteps;
        }

        internal void CalculateCadence(NativePedometerData previous)
        {
            if (previous == null || previous.CumulativeSteps > CumulativeSteps)
            {
                return;
            }

            Steps = CumulativeSteps - previous.CumulativeSteps;
            DurationSeconds = (Timestamp - previous.Timestamp).TotalSeconds;
        }
    }
}
