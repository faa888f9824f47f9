using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using EvsaTra.Core;

namespace EvsaTra.Sensors
{
    public enum SensorStatus
    {
        Disconnected,
        Connected,
        Connecting
    }

    public interface ISensorService<TSensor> where TSensor : SensorBase
    {
        /// <summary>
        /// Try to connect to a specific sensor
        /// </summary>
        /// <remarks>
        /// Try ten times with exponential backoff (approx 255 seconds).
        /// </remarks>
        Task ConnectAsync(TSensor sensor);

        Task DisconnectAsync(TSensor sensor);

        IObservable<ImmutableList<TSensor>> Sensors { get; }

        IObservable<SensorDataBase> WhenSensorDataReceived { get; }

        bool GetIsConnected(TSensor sensor);

        SensorStatus GetStatus(TSensor sensor);
    }
}
