/*
 * How a sensor is connected; Native is 0, so it is the default.
 */
namespace EvsaTra.Core
{
    public enum SensorConnectionType
    {
        Native,
        BluetoothLe
    }
}
