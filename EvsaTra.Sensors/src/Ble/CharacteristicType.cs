/*
 * Lists 16-bit Bluetooth GATT UUIDs as ushort values: five measurement characteristics, the
 * battery level characteristic, and the battery and device information service UUIDs.
 */
namespace EvsaTra.Sensors.Ble
{
    public enum CharacteristicType : ushort
    {
        HeartRateMeasurement = 0x2A37,
        CyclingSpeedAndCadenceMeasurement = 0x2A5B,
        RunningSpeedAndCadenceMeasurement = 0x2A53,
        TemperatureMeasurement = 0x2A1C,
        CyclingPowerMeasurement = 0x2A63,

        // Battery Level UUID
        BatteryLevel = 0x2a19,

        // Battery Service UUID
        Battery = 0x180F,

        // Device Information
        DeviceInformation = 0x180a
    }
}
