/*
 * Unspecified is 0; the other members are 1 to 9, the same codes ParseTemperatureType maps.
 */
namespace EvsaTra.Sensors.Ble.Data
{
    public enum BleTemperatureType
    {
        Unspecified,
        Armpit,
        Body,
        Ear,
        Finger,
        GastroIntestinalTract,
        Mouth,
        Rectum,
        Toe,
        Tympanum
    }
}
