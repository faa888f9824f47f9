/*
 * Holds one running speed and cadence reading, already scaled by the parser. Stride length and
 * total distance are null unless the sensor's flags announced them.
 */
using System;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Ble.Data
{
    /// <remarks>
    /// https://developer.bluetooth.org/gatt/characteristics/Pages/CharacteristicViewer.aspx?u=org.bluetooth.characteristic.rsc_measurement.xml
    /// http://ukhas.org.uk/_media:bluetooth:bluetooth_gatt_services_v10r00.pdf
    /// </remarks>
    public class BleRscMeasurementData : SensorDataBase
    {
        /// <summary>
        /// Speed in meters per second
        /// </summary>
        public double? SpeedMetersPerSecond { get; }
        /// <summary>
        /// Cadence in revolutions (=steps) per minute
        /// </summary>
        public uint? Cadence { get; }
        /// <summary>
        /// Metres, converted by the parser from a centimetre field.
        /// </summary>
        public double? StrideLengthMeters { get; }
        /// <summary>
        /// Metres, converted by the parser from a decimetre field.
        /// </summary>
        public double? TotalDistanceMeters { get; }

        public BleRscMeasurementData(
            DateTimeOffset indate,
            double? speedMps,
            uint? cadenceRpm,
            double? strideLengthMeters,
            double? totalDistanceMeters)
                : base(indate, SensorDataType.BleRunningSpeedAndCadence)
        {
            SpeedMetersPerSecond = speedMps;
            Cadence = cadenceRpm;
            StrideLengthMeters = strideLengthMeters;
            TotalDistanceMeters = totalDistanceMeters;
        }
    }
}
