/*
 * Manages Bluetooth LE sensors on top of the adapter. Every sensor seen or connected is kept in a
 * behaviour subject that scans read from and that is re-emitted on any status change, so observers
 * re-query status. Connecting subscribes to measurement notifications, parses them into the shared
 * data stream and retries the connection with growing waits. Per-sensor subscriptions live in the
 * connections map and are released on disconnect, failed connect or dispose, while the connecting
 * map keeps a second connect for the same id from running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BluetoothLE;
using EvsaTra.Core;
using EvsaTra.Core.Models;
using EvsaTra.Sensors;
using EvsaTra.Sensors.Ble;

namespace EvsaTra.Services
{
    /// <summary>
    /// Finds, connects and reads Bluetooth LE sensors through the adapter.
    /// </summary>
    public class BleSensorService : IBleSensorService
    {
        /// <summary>
        /// The first advertised service found here sets a scanned sensor's type; none found gives
        /// Unknown.
        /// </summary>
        private static readonly Dictionary<Guid, SensorDataType> ServiceDataTypes = new()
        {
            [ServiceTypes.HeartRate] = SensorDataType.BleHeartrate,
            [ServiceTypes.CyclingSpeedAndCadence] = SensorDataType.BleCyclingSpeedAndCadence,
            [ServiceTypes.RunningSpeedAndCadence] = SensorDataType.BleRunningSpeedAndCadence,
            [ServiceTypes.CyclingPower] = SensorDataType.BleCyclingPower,
            [new Guid("00001809-0000-1000-8000-00805f9b34fb")] = SensorDataType.BleTemperature // health thermometer
        };

        /// <summary>
        /// Only these characteristics are subscribed to on connect.
        /// </summary>
        private static readonly CharacteristicType[] Measurements =
        {
            CharacteristicType.HeartRateMeasurement, CharacteristicType.CyclingSpeedAndCadenceMeasurement,
            CharacteristicType.RunningSpeedAndCadenceMeasurement, CharacteristicType.TemperatureMeasurement,
            CharacteristicType.CyclingPowerMeasurement
        };

        private readonly IAdapter adapter;
        private readonly BehaviorSubject<ImmutableList<BleSensor>> sensors = new(ImmutableList<BleSensor>.Empty);
        private readonly Subject<SensorDataBase> sensorData = new();
        /// <summary>
        /// Keyed by sensor id; each value bundles the notification and status subscriptions of one
        /// connection.
        /// </summary>
        private readonly ConcurrentDictionary<string, IDisposable> connections = new();
        /// <summary>
        /// Used as a set of ids with a connect in progress.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> connecting = new();

        public BleSensorService(IAdapter adapter)
        {
            this.adapter = adapter;
        }

        public IObservable<ImmutableList<BleSensor>> Sensors => sensors.AsObservable();

        public IObservable<SensorDataBase> WhenSensorDataReceived => sensorData.AsObservable();

        /// <summary>
        /// Only sensors with live subscriptions are counted, not every connected device.
        /// </summary>
        public bool HasConnections => connections.Keys.Any(id => Device(id)?.Status == ConnectionStatus.Connected);

        public Task<IObservable<BleSensor[]>> ScanAsync(CancellationToken cancellationToken)
        {
            // Turns the token into a stream that fires on cancellation, which ends the scan
            // through TakeUntil.
            var cancelled = Observable.Create<Unit>(o => cancellationToken.Register(() => o.OnNext(Unit.Default)));
            // Known sensors are reused so their state survives a rescan; each emission is the
            // array of all distinct sensors found so far, so a third new device yields an array of
            // three.
            return Task.FromResult(adapter.Scan()
                .Select(r => sensors.Value.FirstOrDefault(s => s.Id == r.Device.Uuid.ToString()) ?? new BleSensor
                {
                    Id = r.Device.Uuid.ToString(),
                    Name = r.AdvertisementData?.LocalName ?? r.Device.Name,
                    Type = r.AdvertisementData?.ServiceUuids?.Where(ServiceDataTypes.ContainsKey).Select(u => ServiceDataTypes[u]).FirstOrDefault() ?? SensorDataType.Unknown
                })
                .Distinct()
                .Do(Remember)
                .Scan(ImmutableList<BleSensor>.Empty, (found, sensor) => found.Add(sensor))
                .Select(found => found.ToArray())
                .TakeUntil(cancelled));
        }

        public async Task ConnectAsync(BleSensor sensor)
        {
            // Fails for ids that are not GUIDs or that the adapter does not know.
            var device = Device(sensor.Id) ?? throw new InvalidOperationException($"Unknown BLE device {sensor.Id}");
            Remember(sensor);
            // A concurrent connect for the same id returns at once without waiting for the first
            // one.
            if (!connecting.TryAdd(sensor.Id, true))
            {
                return;
            }

            try
            {
                // Old subscriptions are dropped first so readings are not delivered twice.
                Release(sensor.Id);
                connections[sensor.Id] = new CompositeDisposable(
                    device.WhenAnyCharacteristicDiscovered()
                        .Where(c => Measurements.Contains(c.Uuid.ToCharacteristicType()))
                        .SelectMany(c => c.RegisterAndNotify())
                        .Select(r => CharacteristicsParser.ParseCharacteristicsData(r.Characteristic.Uuid.ToCharacteristicType(), r.Data, DateTimeOffset.Now))
                        .Where(d => d != null)
                        .Subscribe(sensorData.OnNext),
                    device.WhenStatusChanged().DistinctUntilChanged().Subscribe(_ => sensors.OnNext(sensors.Value)));

                // ten tries, waiting 0.25 s doubling up to 128 s (about 255 s in all)
                for (var attempt = 0; attempt < 10 && device.Status != ConnectionStatus.Connected; attempt++)
                {
                    device.Connect();
                    // Waits for whichever comes first, a connected status or the timer; attempt 3,
                    // for example, waits (1 << 3) / 4 = 2 s. The timer value is mapped only to
                    // share the type, and the loop re-reads the real status.
                    await device.WhenStatusChanged().Where(s => s == ConnectionStatus.Connected)
                        .Merge(Observable.Timer(TimeSpan.FromSeconds((1 << attempt) / 4.0)).Select(_ => ConnectionStatus.Disconnected))
                        .FirstAsync();
                }

                if (device.Status != ConnectionStatus.Connected)
                {
                    // A failed connect leaves no subscriptions behind; the finally block still
                    // runs.
                    Release(sensor.Id);
                    throw new TimeoutException($"Could not connect to BLE device {sensor.Name} ({sensor.Id})");
                }
            }
            finally
            {
                // Clearing the flag even after an exception lets later connects proceed, and the
                // re-emit lets observers see the status leave Connecting.
                connecting.TryRemove(sensor.Id, out _);
                sensors.OnNext(sensors.Value);
            }
        }

        public Task DisconnectAsync(BleSensor sensor)
        {
            Device(sensor.Id)?.CancelConnection();
            Release(sensor.Id);
            sensors.OnNext(sensors.Value);
            return Task.CompletedTask;
        }

        public bool GetIsConnected(BleSensor sensor) => Device(sensor.Id)?.Status == ConnectionStatus.Connected;

        /// <summary>
        /// A connect in progress is reported before the device's own status.
        /// </summary>
        public SensorStatus GetStatus(BleSensor sensor) => connecting.ContainsKey(sensor.Id)
            ? SensorStatus.Connecting
            : GetIsConnected(sensor) ? SensorStatus.Connected : SensorStatus.Disconnected;

        public bool IsAvailable(BleSensor bleSensor) => adapter.Status == AdapterStatus.PoweredOn && Device(bleSensor.Id) != null;

        public void Dispose()
        {
            // Enumerating a concurrent dictionary while Release removes entries is allowed.
            foreach (var id in connections.Keys)
            {
                Device(id)?.CancelConnection();
                Release(id);
            }

            sensors.Dispose();
            sensorData.Dispose();
        }

        /// <summary>
        /// Ids that are not GUIDs yield no device.
        /// </summary>
        private IDevice Device(string id) => Guid.TryParse(id, out var uuid) ? adapter.GetKnownDevice(uuid) : null;

        /// <summary>
        /// Removing then adding keeps one entry per sensor, replaces it with the passed instance
        /// and moves it to the end.
        /// </summary>
        private void Remember(BleSensor sensor) => sensors.OnNext(sensors.Value.Remove(sensor).Add(sensor));

        private void Release(string id)
        {
            if (connections.TryRemove(id, out var connection))
            {
                connection.Dispose();
            }
        }
    }
}
