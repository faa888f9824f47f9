/*
 * Kinds of sensor data; Unknown is 0, so an unset value reads as Unknown.
 */
namespace EvsaTra.Core
{
    public enum SensorDataType
    {
        Unknown,
        NativeStepCounter,

        BleHeartrate,
        BleCyclingSpeedAndCadence,
        BleRunningSpeedAndCadence,
        BleCyclingPower,
        
        AmbientTemperatureData,
        BleTemperature
    }
}
