namespace EvsaTra.Sensors.Measurements
{
    /// <summary>
    /// A named value of a sensor reading, for display.
    /// </summary>
    public class SensorValue
    {
        public SensorValue(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
