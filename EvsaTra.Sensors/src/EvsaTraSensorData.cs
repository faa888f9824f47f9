/*
 * Keeps the latest reading of each sensor kind in an immutable snapshot. With returns a new
 * snapshot in which only the slot matching the reading's type is replaced. Pedometer and cycling
 * readings first derive their rates from the snapshot's previous reading of the same kind.
 */
using EvsaTra.Sensors.Ble.Data;
using EvsaTra.Sensors.Native;

namespace EvsaTra.Sensors
{
    /// <summary>
    /// The latest reading of each kind, as <see cref="IEvsaTraSensorService"/> emits it.
    /// </summary>
    public class EvsaTraSensorData
    {
        public NativePedometerData NativePedometer { get; private set; }

        public BleTemperatureMeasurementData BleAmbientTemperature { get; private set; }

        public BleTemperatureMeasurementData BleNearBodyTemperature { get; private set; }

        public BleHeartRateMeasurementData BleHeartRate { get; private set; }

        public BleCscMeasurementData BleCyclingSpeedAndCadence { get; private set; }

        public BleRscMeasurementData BleRunningSpeedAndCadence { get; private set; }

        /// <summary>
        /// A copy that holds <paramref name="data"/> as the latest reading of its kind.
        /// </summary>
        public EvsaTraSensorData With(SensorDataBase data)
        {
            // A shallow copy leaves this snapshot unchanged; the readings themselves are shared by
            // reference.
            var next = (EvsaTraSensorData) MemberwiseClone();
            switch (data)
            {
                case NativePedometerData pedometer:
                    // The previous reading comes from this snapshot, and the computed steps and
                    // duration are written into the incoming reading.
                    pedometer.CalculateCadence(NativePedometer);
                    next.NativePedometer = pedometer;
                    break;
                // A guarded case must come before the unguarded case for the same type. A
                // temperature with no type or an unspecified type counts as ambient, and every
                // other type counts as near-body.
                case BleTemperatureMeasurementData temperature
                    when temperature.TemperatureType is null or BleTemperatureType.Unspecified:
                    next.BleAmbientTemperature = temperature;
                    break;
                case BleTemperatureMeasurementData temperature:
                    next.BleNearBodyTemperature = temperature;
                    break;
                case BleHeartRateMeasurementData heartRate:
                    next.BleHeartRate = heartRate;
                    break;
                case BleCscMeasurementData csc:
                    csc.CalculateRates(BleCyclingSpeedAndCadence);
                    next.BleCyclingSpeedAndCadence = csc;
                    break;
                case BleRscMeasurementData rsc:
                    next.BleRunningSpeedAndCadence = rsc;
                    break;
            }

            // Readings of any other type return an unchanged copy.
            return next;
        }
    }
}
