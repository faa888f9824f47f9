/*
 * Holds one temperature reading in both units. The parser fills Celsius and Fahrenheit together,
 * computing whichever one the sensor did not send, and TemperatureType is null when no type byte
 * was sent.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    public class BleTemperatureMeasurementData : SensorDataBase
    {
        public double? Celsius { get; }

        public double? Fahrenheit { get; }


        public BleTemperatureType? TemperatureType { get; }

        public BleTemperatureMeasurementData(
            DateTimeOffset indate,
            double? temperatureCelsius,
            double? temperatureFahrenheit,
            BleTemperatureType? temperatureType) : base(indate, SensorDataType.BleTemperature)
        {
            Celsius = temperatureCelsius;
            Fahrenheit = temperatureFahrenheit;
            TemperatureType = temperatureType;
        }
    }
}
