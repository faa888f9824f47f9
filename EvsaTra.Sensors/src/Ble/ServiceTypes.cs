/*
 * Holds the full 128-bit Bluetooth service GUIDs as static fields; Battery is built from
 * CharacteristicType.Battery through ToServiceUid instead of being written out.
 */
using System;

namespace EvsaTra.Sensors.Ble
{
    public static class ServiceTypes
    {
        public static readonly Guid CyclingSpeedAndCadence = Guid.Parse("00001816-0000-1000-8000-00805f9b34fb");
        public static readonly Guid CyclingPower = Guid.Parse("00001818-0000-1000-8000-00805f9b34fb");
        public static readonly Guid RunningSpeedAndCadence = Guid.Parse("00001814-0000-1000-8000-00805f9b34fb");
        public static readonly Guid HeartRate = Guid.Parse("0000180d-0000-1000-8000-00805f9b34fb");

        public static readonly Guid Battery = CharacteristicType.Battery.ToServiceUid();
    }
}
