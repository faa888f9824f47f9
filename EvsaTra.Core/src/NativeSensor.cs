/*
 * A sensor type that only sets its connection type to native when constructed.
 */
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core
{
    [Preserve(AllMembers = true)]
    public class NativeSensor : SensorBase
    {
        public NativeSensor()
        {
            ConnectionType = SensorConnectionType.Native;
        }
    }
}
