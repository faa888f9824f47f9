/*
 * Holds one heart rate reading. BeatsPerMinute is null when the sensor reports no skin contact,
 * and RrIntervals is null unless the payload carried intervals, which are otherwise kept as raw
 * 16-bit values in arrival order.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    public class BleHeartRateMeasurementData : SensorDataBase
    {
        public uint? BeatsPerMinute { get; }
        public uint? EnergyConsumptionKj { get; }

        public uint?[] RrIntervals { get; }

        public BleHeartRateMeasurementData(
            DateTimeOffset indate,
            uint? heartRateBpm,
            uint? energyConsumptionKj,
            uint?[] rrIntervals) : base(indate, SensorDataType.BleHeartrate)
        {
            BeatsPerMinute = heartRateBpm;
            EnergyConsumptionKj = energyConsumptionKj;
            RrIntervals = rrIntervals;
        }
    }
}
