/*
 * Declares a single async prompt to enable Bluetooth that yields a bool.
 */
using System.Threading.Tasks;

namespace EvsaTra.Sensors
{
    public interface IBluetoothStatusService
    {
        Task<bool> PromptEnableBluetoothAsync();
    }
}
