// Stand-in for Plugin.BluetoothLE's adapter, device and characteristic contracts, as the sensor code uses them.
using System;

namespace Plugin.BluetoothLE
{
    public enum AdapterStatus
    {
        Unknown,
        PoweredOff,
        PoweredOn
    }

    public enum ConnectionStatus
    {
        Disconnected,
        Connected
    }

    public interface IAdapter
    {
        AdapterStatus Status { get; }

        bool CanControlAdapterState();

        bool CanOpenSettings();

        void SetAdapterState(bool enable);

        void OpenSettings();

        /// <summary>Runs until unsubscribed; finds nothing while the adapter is off.</summary>
        IObservable<IScanResult> Scan();

        IDevice GetKnownDevice(Guid deviceId);
    }

    public interface IScanResult
    {
        IDevice Device { get; }

        IAdvertisementData AdvertisementData { get; }
    }

    public interface IAdvertisementData
    {
        string LocalName { get; }

        Guid[] ServiceUuids { get; }
    }

    public interface IDevice
    {
        Guid Uuid { get; }

        string Name { get; }

        ConnectionStatus Status { get; }

        void Connect();

        void CancelConnection();

        /// <summary>The current status first, then each change.</summary>
        IObservable<ConnectionStatus> WhenStatusChanged();

        /// <summary>The device's characteristics, once it is connected.</summary>
        IObservable<IGattCharacteristic> WhenAnyCharacteristicDiscovered();
    }

    public interface IGattCharacteristic
    {
        IDevice Device { get; }

        Guid Uuid { get; }

        /// <summary>Notifications of the characteristic while its device stays connected.</summary>
        IObservable<CharacteristicGattResult> RegisterAndNotify();
    }

    public class CharacteristicGattResult
    {
        public CharacteristicGattResult(IGattCharacteristic characteristic, byte[] data)
        {
            Characteristic = characteristic;
            Data = data;
        }

        public IGattCharacteristic Characteristic { get; }

        public byte[] Data { get; }
    }
}
