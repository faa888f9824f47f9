/*
 * Pedometer is 0 and AmbientTemperature is pinned to 2; no member has the value 1.
 */
namespace EvsaTra.Sensors.Native
{
    public enum NativeSensorType
    {
        Pedometer,
        AmbientTemperature = 2
    }
}
