using System.Collections.Generic;

namespace EvsaTra.Sensors.Measurements
{
    /// <summary>
    /// The values of one sensor reading, under the reading's name.
    /// </summary>
    public class SensorValueGrouping : List<SensorValue>
    {
        public SensorValueGrouping(string key, IEnumerable<SensorValue> values) : base(values)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
