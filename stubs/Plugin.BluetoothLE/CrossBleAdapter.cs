// Stand-in for Plugin.BluetoothLE's CrossBleAdapter: the BLE radio. Its sensors come from the JSON file named
// by the setting EVSATRA_BLE: {"adapterOn": true, "intervalMs": 1000, "devices": [{"id": "<guid>", "name": "...",
// "serviceUuids": ["<guid>"], "characteristics": {"<guid>": ["<hex payload>", ...]}}]}; each characteristic
// replays its payloads as notifications, one per interval. The file is read again once it (or the setting) changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.Json;

namespace Plugin.BluetoothLE
{
    public static class CrossBleAdapter
    {
        private static readonly Lazy<IAdapter> Implementation = new Lazy<IAdapter>(() => new FileAdapter());

        public static IAdapter Current => Implementation.Value;
    }

    internal class BleFile
    {
        public bool AdapterOn { get; set; } = true;
        public int IntervalMs { get; set; } = 1000;
        public List<DeviceEntry> Devices { get; set; } = new List<DeviceEntry>();
    }

    internal class DeviceEntry
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid[] ServiceUuids { get; set; } = Array.Empty<Guid>();
        public Dictionary<Guid, string[]> Characteristics { get; set; } = new Dictionary<Guid, string[]>();
    }

    internal class FileAdapter : IAdapter
    {
        private List<FileDevice> devices = new List<FileDevice>();
        private AdapterStatus status;
        private (string, DateTime)? loaded;

        /// <summary>What the radio sees now: the file as it stands; connected devices stay.</summary>
        private void Load()
        {
            lock (this)
            {
                var path = Environment.GetEnvironmentVariable("EVSATRA_BLE");
                var stamp = (path, string.IsNullOrEmpty(path) ? default : File.GetLastWriteTimeUtc(path));
                if (loaded == stamp) return;
                loaded = stamp;
                var file = string.IsNullOrEmpty(path)
                    ? new BleFile()
                    : JsonSerializer.Deserialize<BleFile>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                devices = file.Devices.Select(d => devices.FirstOrDefault(o => o.Uuid == d.Id && o.Status == ConnectionStatus.Connected)
                    ?? new FileDevice(this, d, TimeSpan.FromMilliseconds(file.IntervalMs))).ToList();
                SetAdapterState(file.AdapterOn);
            }
        }

        public AdapterStatus Status
        {
            get { Load(); return status; }
        }

        public bool CanControlAdapterState() => true;

        public bool CanOpenSettings() => true;

        public void SetAdapterState(bool enable)
        {
            status = enable ? AdapterStatus.PoweredOn : AdapterStatus.PoweredOff;
            if (!enable) devices.ForEach(d => d.CancelConnection());
        }

        /// <summary>
        /// Only prints a line here; the real adapter opens the system Bluetooth settings.
        /// </summary>
        public void OpenSettings() => Console.WriteLine("Bluetooth: settings opened");

        /// <summary>
        /// Reports each device once per scan, from the list as it stood at subscribe time, then
        /// never completes; a real scan reports a device again with each advertisement.
        /// </summary>
        public IObservable<IScanResult> Scan()
            => Observable.Defer(() => (Status == AdapterStatus.PoweredOn ? devices : new List<FileDevice>()).ToObservable<IScanResult>()).Concat(Observable.Never<IScanResult>());

        public IDevice GetKnownDevice(Guid deviceId)
        {
            Load();
            return devices.FirstOrDefault(d => d.Uuid == deviceId);
        }
    }

    internal class FileDevice : IDevice, IScanResult, IAdvertisementData
    {
        private readonly FileAdapter adapter;
        private readonly BehaviorSubject<ConnectionStatus> status = new BehaviorSubject<ConnectionStatus>(ConnectionStatus.Disconnected);
        private readonly List<IGattCharacteristic> characteristics;

        public FileDevice(FileAdapter adapter, DeviceEntry entry, TimeSpan interval)
        {
            this.adapter = adapter;
            Uuid = entry.Id;
            Name = entry.Name;
            ServiceUuids = entry.ServiceUuids;
            characteristics = entry.Characteristics
                .Select(c => (IGattCharacteristic)new FileCharacteristic(this, c.Key, c.Value.Select(Convert.FromHexString).ToList(), interval))
                .ToList();
        }

        public Guid Uuid { get; }
        public string Name { get; }
        public string LocalName => Name;
        public Guid[] ServiceUuids { get; }
        public IDevice Device => this;
        public IAdvertisementData AdvertisementData => this;
        public ConnectionStatus Status => status.Value;

        /// <summary>
        /// Connects at once and only while the adapter is on, otherwise silently does nothing; a
        /// real device connects asynchronously.
        /// </summary>
        public void Connect()
        {
            if (adapter.Status == AdapterStatus.PoweredOn) status.OnNext(ConnectionStatus.Connected);
        }

        public void CancelConnection()
        {
            if (Status != ConnectionStatus.Disconnected) status.OnNext(ConnectionStatus.Disconnected);
        }

        public IObservable<ConnectionStatus> WhenStatusChanged() => status.AsObservable();

        public IObservable<IGattCharacteristic> WhenAnyCharacteristicDiscovered()
            => status.Where(s => s == ConnectionStatus.Connected).Take(1).SelectMany(_ => characteristics);
    }

    internal class FileCharacteristic : IGattCharacteristic
    {
        private readonly IList<byte[]> payloads;
        private readonly TimeSpan interval;

        public FileCharacteristic(IDevice device, Guid uuid, IList<byte[]> payloads, TimeSpan interval)
        {
            Device = device;
            Uuid = uuid;
            this.payloads = payloads;
            this.interval = interval;
        }

        public IDevice Device { get; }
        public Guid Uuid { get; }

        /// <summary>
        /// Replays the file's payloads once, one per interval, then completes, or stops early on
        /// disconnect; a real characteristic notifies for as long as the sensor sends data.
        /// </summary>
        public IObservable<CharacteristicGattResult> RegisterAndNotify()
            => Observable.Interval(interval)
                .Take(payloads.Count)
                .Select(i => new CharacteristicGattResult(this, payloads[(int)i]))
                .TakeUntil(Device.WhenStatusChanged().Where(s => s == ConnectionStatus.Disconnected));
    }
}
