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

        public bool IsWheelDataPreset => CumulativeWheelRevolutions != null && WheelEventTimeSecondsX1024 != null;
        public bool IsCrankDataPreset => CumulativeCrankRevolutions != null && CrankEventTimeSecondsX1024 != null;

        public BleCscMeasurementData(DateTimeOffset indate,
            uint? cumulativeWheelRevolutions,
            ushort? wheelEventTimeSecondsX1024,
            ushort? cumulativeCrankRevolutions,
            ushort? crankEventTimeSecondsX1024) : base(indate, SensorDataType.CyclingSpeed)
        {
            CumulativeWheelRevolutions = cumulativeWheelRevolutions;
            WheelEventTimeSecondsX1024 = wheelEventTimeSecondsX1024;
            CumulativeCrankRevolutions = cumulativeCrankRevolutions;
            CrankEventTimeSecondsX1024 = crankEventTimeSecondsX1024;
        }
    }
}
