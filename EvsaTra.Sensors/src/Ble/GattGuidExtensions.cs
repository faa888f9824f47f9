/*
 * Converts between full 128-bit Bluetooth GUIDs and the 16-bit GATT values in CharacteristicType,
 * building GUIDs on the Bluetooth base UUID.
 */
using System;
using System.Globalization;

namespace EvsaTra.Sensors.Ble
{
    public static class GattGuidExtensions
    {
        /// <summary>
        /// Extract the 16 bit UUID from a 128 bit GUID.
        /// </summary>
        public static ushort ToGattUuid(this Guid guid)
        {
            // Format N gives 32 hex digits; characters 4 to 7 hold the 16-bit part, so
            // 00002a37-... yields 0x2A37.
            return ushort.Parse(guid.ToString("N").Substring(4, 4), NumberStyles.HexNumber);
        }

        public static CharacteristicType ToCharacteristicType(this Guid guid)
        {
            return (CharacteristicType) guid.ToGattUuid();
        }

        public static Guid ToServiceUid(this CharacteristicType characteristic)
        {
            return new Guid($"0000{((UInt16)characteristic).ToString("X2")}-0000-1000-8000-00805f9b34fb");
        }
    }
}
