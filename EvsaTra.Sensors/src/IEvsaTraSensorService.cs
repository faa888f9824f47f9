/*
 * Declares the app-wide sensor service over SensorBase: per-sensor connect, disconnect and status
 * queries, activation and deactivation, a stream of connected-sensor lists, and one combined
 * stream of EvsaTraSensorData. RefreshSensors takes a cancellation token and, once awaited, gives
 * an observable of sensor collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Core;

namespace EvsaTra.Sensors
{
    public interface IEvsaTraSensorService: IDisposable
    {
        IObservable<EvsaTraSensorData> WhenSensorDataReceived { get; }
        /// <summary>
        /// Try to connect to a sensor
        /// </summary>
        /// <remarks>
        /// Try ten times with exponential backoff (approx 255 seconds).
        /// </remarks>
        Task ConnectAsync(SensorBase sensorBase);
        Task DisconnectAsync(SensorBase sensorBase);
        bool GetIsConnected(SensorBase sensorBase);
        bool IsAvailable(SensorBase sensorBase);
        SensorStatus GetStatus(SensorBase sensorBase);
        Task KeepSensorsAliveAsync(IReadOnlyList<SensorBase> sensors);

        IReadOnlyList<SensorBase> GetActivatedSensors();

        IObservable<ImmutableList<SensorBase>> ConnectedSensors { get; }

        Task<IObservable<ICollection<SensorBase>>> RefreshSensors(CancellationToken ct);
        void ActivateSensor(SensorBase sensor);
        void DeactivateSensor(SensorBase sensor);
    }
}
