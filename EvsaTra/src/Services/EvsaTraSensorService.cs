/*
 * Presents Bluetooth LE and native sensors as one service. Each call is routed by type: BleSensor
 * goes to the BLE service and anything else is cast to NativeSensor. Readings from both sources
 * are folded into one accumulated data object whose latest value is replayed to new subscribers.
 * Whenever either sensor list changes, the combined list is stored and the connected subset is
 * republished, and activated sensors are read from and written to the app settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Models;
using EvsaTra.Sensors;

namespace EvsaTra.Services
{
    /// <summary>
    /// The app's sensors, Bluetooth LE and native together; the activated ones are kept in the settings.
    /// </summary>
    public class EvsaTraSensorService : IEvsaTraSensorService
    {
        private readonly IBleSensorService bleSensorService;
        private readonly INativeSensorService nativeSensorService;
        private readonly BehaviorSubject<ImmutableList<SensorBase>> connectedSensors = new(ImmutableList<SensorBase>.Empty);
        private readonly ReplaySubject<EvsaTraSensorData> sensorData = new(1);
        private readonly CompositeDisposable subscriptions = new();
        private ImmutableList<SensorBase> knownSensors = ImmutableList<SensorBase>.Empty;

        public EvsaTraSensorService(IBleSensorService bleSensorService, INativeSensorService nativeSensorService)
        {
            this.bleSensorService = bleSensorService;
            this.nativeSensorService = nativeSensorService;

            // Scan starts from an empty data object and applies each reading with With, so every
            // emission carries the latest value from each source.
            subscriptions.Add(bleSensorService.WhenSensorDataReceived.Merge(nativeSensorService.WhenSensorDataReceived)
                .Scan(new EvsaTraSensorData(), (data, next) => data.With(next))
                .Subscribe(sensorData));
            // CombineLatest emits only after both services have published a list, then on every
            // change of either.
            subscriptions.Add(bleSensorService.Sensors
                .CombineLatest(nativeSensorService.Sensors, (ble, native) => ble.Cast<SensorBase>().Concat(native).ToImmutableList())
                .Subscribe(sensors =>
                {
                    knownSensors = sensors;
                    UpdateConnections();
                }));
        }

        public IObservable<EvsaTraSensorData> WhenSensorDataReceived => sensorData.AsObservable();

        public IObservable<ImmutableList<SensorBase>> ConnectedSensors => connectedSensors.AsObservable();

        public async Task ConnectAsync(SensorBase sensorBase)
        {
            await (sensorBase is BleSensor ble ? bleSensorService.ConnectAsync(ble) : nativeSensorService.ConnectAsync((NativeSensor)sensorBase));
            // The sensor's flag is refreshed from the service before the connected list is
            // republished.
            sensorBase.IsConnected = GetIsConnected(sensorBase);
            UpdateConnections();
        }

        public async Task DisconnectAsync(SensorBase sensorBase)
        {
            await (sensorBase is BleSensor ble ? bleSensorService.DisconnectAsync(ble) : nativeSensorService.DisconnectAsync((NativeSensor)sensorBase));
            sensorBase.IsConnected = GetIsConnected(sensorBase);
            UpdateConnections();
        }

        public bool GetIsConnected(SensorBase sensorBase) => sensorBase is BleSensor ble
            ? bleSensorService.GetIsConnected(ble)
            : nativeSensorService.GetIsConnected((NativeSensor)sensorBase);

        public bool IsAvailable(SensorBase sensorBase) => sensorBase is BleSensor ble
            ? bleSensorService.IsAvailable(ble)
            : nativeSensorService.IsAvailable((NativeSensor)sensorBase);

        public SensorStatus GetStatus(SensorBase sensorBase) => sensorBase is BleSensor ble
            ? bleSensorService.GetStatus(ble)
            : nativeSensorService.GetStatus((NativeSensor)sensorBase);

        /// <summary>
        /// Connects every activated, available and disconnected sensor at the same time; the task
        /// faults if any connect throws, such as a BLE timeout.
        /// </summary>
        public Task KeepSensorsAliveAsync(IReadOnlyList<SensorBase> sensors) => Task.WhenAll(sensors
            .Where(s => s.IsActivated && IsAvailable(s) && GetStatus(s) == SensorStatus.Disconnected)
            .Select(ConnectAsync));

        public IReadOnlyList<SensorBase> GetActivatedSensors() => AppSettings.Sensors.Where(s => s.IsActivated).ToList();

        public async Task<IObservable<ICollection<SensorBase>>> RefreshSensors(CancellationToken ct)
        {
            var nativeSensors = await nativeSensorService.GetAvailableSensorsAsync();
            var scan = await bleSensorService.ScanAsync(ct);
            // StartWith makes the first emission list activated and native sensors before any BLE
            // result arrives; each emission sets availability and connection flags on the shared
            // sensor instances.
            return scan.StartWith(Array.Empty<BleSensor>())
                .Select(found => (ICollection<SensorBase>)GetActivatedSensors().Concat(nativeSensors).Concat(found).Distinct()
                    .Select(s =>
                    {
                        s.IsAvailable = IsAvailable(s);
                        s.IsConnected = GetIsConnected(s);
                        return s;
                    })
                    .ToList());
        }

        public void ActivateSensor(SensorBase sensor)
        {
            sensor.IsActivated = true;
            // Removing first keeps a single entry; a new list is assigned back to the settings
            // property.
            AppSettings.Sensors = AppSettings.Sensors.Remove(sensor).Add(sensor);
        }

        public void DeactivateSensor(SensorBase sensor)
        {
            sensor.IsActivated = false;
            AppSettings.Sensors = AppSettings.Sensors.Remove(sensor);
        }

        public void Dispose()
        {
            subscriptions.Dispose();
            connectedSensors.Dispose();
            sensorData.Dispose();
        }

        private void UpdateConnections()
        {
            // Activated sensors are included even when no service lists them, and Distinct leaves
            // one entry for a sensor found in both lists.
            var sensors = knownSensors.Concat(GetActivatedSensors()).ToList();
            sensors.ForEach(s => s.IsConnected = GetIsConnected(s));
            connectedSensors.OnNext(sensors.Where(s => s.IsConnected).Distinct().ToImmutableList());
        }
    }
}
