using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    public class BleTemperatureMeasurementData : SensorDataBase
    {
        public double? TemperatureCelsius { get; }

        public double? TemperatureFahrenheit { get; }


        public BleTemperatureType? TemperatureType { get; }

        public BleTemperatureMeasurementData(
            DateTimeOffset indate,
            double? temperatureCelsius,
            double? temperatureFahrenheit,
            BleTemperatureType? temperatureType) : base(indate, SensorDataType.Temperature)
        {
            TemperatureCelsius = temperatureCelsius;
            TemperatureFahrenheit = temperatureFahrenheit;
            TemperatureType = temperatureType;
        }
    }
}
