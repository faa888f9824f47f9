/*
 * Base for one sensor reading, holding when it was taken and which sensor data type produced it.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors
{
    /// <summary>
    /// One reading of a sensor.
    /// </summary>
    public abstract class SensorDataBase
    {
        protected SensorDataBase(DateTimeOffset timestamp, SensorDataType type)
        {
            Timestamp = timestamp;
            Type = type;
        }

        public DateTimeOffset Timestamp { get; }

        public SensorDataType Type { get; }
    }
}
