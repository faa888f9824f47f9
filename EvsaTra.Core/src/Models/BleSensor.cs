using EvsaTra.Core.Annotations;

namespace EvsaTra.Core.Models
{
    /// <summary>
    /// A Bluetooth LE sensor, found by a scan; its Id is the device's id.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class BleSensor : SensorBase
    {
        public BleSensor()
        {
            ConnectionType = SensorConnectionType.BluetoothLe;
        }
    }
}
