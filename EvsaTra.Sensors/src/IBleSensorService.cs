using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Core.Models;

namespace EvsaTra.Sensors
{
    public interface IBleSensorService : ISensorService<BleSensor>, IDisposable
    {
        bool HasConnections { get; }

        /// <summary>
        /// Scan for sensors that can be connected to. 
        /// The sensor type does not matter in this case, however a bluetooth connection should be possible.
        /// Note that this scan does NOT find native sensors. 
        /// </summary>
        /// <returns>An observable list of "BtLeSensors", which are sensors that can be connected to.
        /// In case of iOS, every connectable bluetooth peripheral is assumed to be a sensor, 
        /// since we can't get access to the services information due to firmware limitations (they will be in the Mfi nrf library for iOS 10+).</returns>
        Task<IObservable<BleSensor[]>> ScanAsync(CancellationToken cancellationToken);

        bool IsAvailable(BleSensor bleSensor);
    }
}
