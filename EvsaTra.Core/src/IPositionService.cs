/*
 * Location listening: callers start it with an interval and minimum distance, then receive
 * positions from PositionChanges and status values from PositionErrors.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Core
{
    public interface IPositionService
    {
        bool IsListening { get; }

        IObservable<Position> PositionChanges { get; }
        IObservable<GeolocationStatus> PositionErrors { get; }

        Task<GeolocationStatus> GetStatusAsync();

        /// <summary>
        /// IsListening reflects the state that this and StopListeningAsync change.
        /// </summary>
        Task<bool> StartListeningAsync(TimeSpan interval, double minimumDistance);

        Task<bool> StopListeningAsync();

        Task<Position> GetLastKnownLocationAsync();
    }
}
