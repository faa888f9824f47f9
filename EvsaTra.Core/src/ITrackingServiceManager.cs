using System;
using System.Threading.Tasks;

namespace EvsaTra.Core
{
    /// <summary>
    /// ITrackingServiceManager specifies a manager to control an activity. The Manager has got
    /// separate Interfaces for the view and start/stop control. The one for the start/stop control is
    /// managing the TrackingService.
    /// </summary>
    public interface ITrackingServiceManager
    {
        /// <summary>
        /// The live tracking ActivityId
        /// </summary>
        long? ActivityId { get; set; }

        /// <summary>
        /// Indicates, if the tracking service is paused, tracking or not active.
        /// </summary>
        TrackingStatus Status { get; }

        /// <summary>
        /// Indicates, which SportType is tracked now.
        /// </summary>
        SportTypesEnum SportType { get; }

        /// <summary>
        /// Observable for IEvsaTraTrackingService status change
        /// </summary>
        IObservable<TrackingStatusChanged>
            StatusChangedObservable { get; set; }

        /// <summary>
        /// These observables have setters; subscribers attached to an earlier instance receive
        /// nothing from a replacement.
        /// </summary>
        IObservable<IPosition> PositionObservable { get; set; }

        IObservable<KeyfigureData> KeyfigureObservable { get; set; }

        /// <summary>
        /// StartService and StopService govern the service itself, separate from the activity calls
        /// that change Status.
        /// </summary>
        void StartService();

        /// <summary>
        /// Start or resume an Activity
        /// </summary>
        Task ResumeActivity();

        /// <summary>
        /// Pause an activity
        /// </summary>
        Task PauseActivity();

        /// <summary>
        /// Start a new activity, so start tracking as the first step of a new activity (which
        /// has still to be uploaded).
        /// </summary>
        Task StartActivity(SportTypesEnum sportType);

        /// <summary>
        /// Stop an activity which means to stop tracking
        /// </summary>
        Task StopActivity();

        void StopService();
    }
}
