/*
 * Contract for a tracking service that publishes positions, key figures and status changes as
 * observables while callers drive an activity through start, pause, resume and stop. It extends
 * IDisposable, so owners end it with Dispose.
 */
using Plugin.Geolocator.Abstractions;
using System;
using System.Threading.Tasks;

namespace EvsaTra.Core
{
    public interface IEvsaTraTrackingService : IDisposable
    {
        IObservable<Position> PositionObservable { get; }
        IObservable<KeyfigureData> KeyfigureObservable { get; }
        IObservable<TrackingStatusChanged> StatusChangedObservable { get; }
        TrackingStatus Status { get; }
        /// <summary>
        /// SportType and EquipmentId are settable by callers; ActivityId and Status are read-only.
        /// </summary>
        SportTypesEnum SportType { get; set; }
        string EquipmentId { get; set; }
        string ActivityId { get; }

        Task<bool> RestoreState();

        Task StartActivity();

        Task PauseActivity();

        Task ResumeActivity();

        Task StopActivity();

        void OnUnbind();
    }
}
