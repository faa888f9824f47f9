/*
 * Describes one on-device sensor source: type, id, availability and activity flags, async start,
 * sync stop, and a reading stream.
 */
using System;
using System.Threading.Tasks;
using EvsaTra.Core;

namespace EvsaTra.Sensors.Native
{
    public interface INativeSensorListener
    {
        NativeSensorType Type { get; }
        string Id { get; }
        IObservable<SensorDataBase> WhenSensorDataReceived { get; }

        bool IsAvailable { get; }
        bool IsActive { get; }

        Task StartAsync();
        void Stop();
    }
}
