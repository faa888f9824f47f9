/*
 * Records a tracked activity from location updates and sensor readings, and publishes positions,
 * key figures and status as observables. Start, pause, resume and stop move a shared status that
 * every subscription built in the constructor checks. While started, each location update goes
 * through the track calculation, gets the running step total, is stored as an activity position
 * and is pushed into the position subject. The key figure stream recomputes timers, decayed speed
 * and sensor values once per second from the latest subject value. The status and activity id are
 * written to app settings after each transition, so that a later restore can replay stored
 * positions and resume an activity that was not stopped.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;

using Microsoft.Extensions.Logging;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Core.Utils;
using EvsaTra.Sensors;
using Xamarin.Essentials;
using System.Diagnostics;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Tracking
{
    [Preserve(AllMembers = true)]
    public class EvsaTraTrackingService : IEvsaTraTrackingService, IDisposable
    {
        /// <summary>
        /// Interval passed to the locator when listening starts, together with the configured
        /// minimum distance.
        /// </summary>
        private static readonly TimeSpan UpdateInterval = TimeSpan.FromSeconds(2);
        /// <summary>
        /// Last pedometer reading used as the baseline for step deltas. It is static, so every
        /// instance of the service shares it. Null means the next reading only sets a new baseline.
        /// </summary>
        private static ulong? initialStepCount;

        private readonly ILogger logger;
        private readonly IEvsaTraSensorService sensorService;
        private readonly TrackCalculation trackCalculation;
        /// <summary>
        /// Most recent reading from the sensor service. It is overwritten on each emission and read
        /// both by the position pipeline and by the once-per-second key figure tick.
        /// </summary>
        private EvsaTraSensorData lastDataFromSensor;
        /// <summary>
        /// Holds the latest processed position and key figures. It starts as (null, null), and
        /// downstream streams filter that value out or replace it.
        /// </summary>
        private readonly BehaviorSubject<(PositionAdvanced, KeyfigureData)> positionSubject = new BehaviorSubject<(PositionAdvanced, KeyfigureData)>((null, null));
        private readonly CompositeDisposable toDispose = new CompositeDisposable();
        private readonly IPositionService locator;
        /// <summary>
        /// Replays only the latest status change, so a late subscriber immediately receives the
        /// current status.
        /// </summary>
        private readonly ISubject<TrackingStatusChanged> trackingStatusSubject = new ReplaySubject<TrackingStatusChanged>(1);
        /// <summary>
        /// Snapshot of the subject value taken when pausing. Its position is the anchor for the
        /// auto-unpause distance check.
        /// </summary>
        private (PositionAdvanced position, KeyfigureData data) pausePosition;
        private TrackingStatus status;
        /// <summary>
        /// Running step count for the current activity. Starting a new activity resets it to 0, and
        /// a crash restore sets it from the stored positions.
        /// </summary>
        private uint? totalSteps;
        private readonly TrackCalculationParameters trackCalculationParameters;

        public SportTypesEnum SportType { get; set; } = SportTypesEnum.walking;

        [Preserve]
        public EvsaTraTrackingService(ILoggerFactory loggerFactory, IPositionService locator, IEvsaTraSensorService sensorService)
        {
            this.locator = locator ?? throw new ArgumentNullException(nameof(locator));

            this.sensorService = sensorService;

            this.logger = loggerFactory.CreateLogger(typeof(EvsaTraTrackingService));
            trackCalculationParameters = AppSettings.TrackingParameters;

            // Setting the status here puts Stopped into the replay buffer before anything
            // subscribes.
            Status = TrackingStatus.Stopped;

            trackCalculation = new TrackCalculation(trackCalculationParameters, loggerFactory.CreateLogger(typeof(TrackCalculation)));

            // get Sensor Data
            this.sensorService.WhenSensorDataReceived.Subscribe(x =>
            {
                // Only the latest reading is kept. Readings that arrive between position updates
                // or ticks are overwritten, not accumulated.
                lastDataFromSensor = x;
            }).DisposeWith(toDispose);
            
            // Every 10 seconds while the status is Started, activated sensors are kept alive.
            // Errors are logged and mapped to an empty sequence, so one failure does not end the
            // interval subscription.
            Observable.Interval(TimeSpan.FromSeconds(10))
                      .Where(x => Status == TrackingStatus.Started)
                      .SelectMany(x => ConnectOrKeepAliveSensorsAsync().ToObservable()
                          .Catch((Exception e) =>
                          {
                              logger.LogError(e, "Error keeping Sensors alive");
                              return Observable.Empty<Unit>();
                          }))
                      .Subscribe()
                      .DisposeWith(toDispose);

            // Auto-unpause triggers when a new position arrives while paused and the setting is
            // on. If no position was captured at pause time, the null-propagated comparison is
            // false and the activity stays paused.
            locator.PositionChanges
                .Where(x => x != null && status == TrackingStatus.Paused && AppSettings.AutoUnpause)
                .Select(x =>
                {
                    if (pausePosition.position?.CalculateDistanceMeter(x) > AppSettings.UnpauseDistance)
                    {
                        // ResumeActivity starts as soon as this selector runs, because the task is
                        // created by the call itself. The observable built from it is never
                        // flattened or subscribed.
                        return ResumeActivity().ToObservable();
                    }

                    return Observable.Empty<Unit>();
                })
                .Subscribe()
                .DisposeWith(toDispose);

            // Main tracking pipeline. The Where runs before the indexed Select, so the counter
            // passed to the raw data writer counts only positions received while started, across
            // the whole lifetime of this service.
            locator.PositionChanges
                .Where(_ => status == TrackingStatus.Started)
                .Select((x, i) => (x, i))
                .Do(async x => await SaveRawData((new Position(x.x), x.i)))
                .SelectMany(async y =>
                {
                    // The raw position goes to the calculation together with the latest sensor
                    // reading.
                    var position = y.x;

                    try
                    {
                        (PositionAdvanced poss, KeyfigureData data) processedLocation =
                            trackCalculation.NewPosition(position, false, lastDataFromSensor);
                        // The calculation can return nulls, for example for positions it does not
                        // accept. In that case nothing is stored and the result becomes (null,
                        // null).
                        if (processedLocation.poss != null && processedLocation.data != null)
                        {
                            // Stamps the step total kept by the one-second key figure tick onto
                            // the position before it is stored.
                            processedLocation.poss.CumulativeSteps = totalSteps;

                            await StoreLocation(processedLocation.poss);

                            return processedLocation;
                        }
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e, "Error OnPositionChanged");
                    }

                    // A failed or rejected position yields (null, null), which the Where that
                    // follows drops, so the subject keeps its previous value.
                    return (null, null);
                })
                .Where(x => x.poss != null)
                .Subscribe(positionSubject)
                .DisposeWith(toDispose);

            // Emits only real positions from the shared subject and shares one subscription among
            // all observers.
            PositionObservable = positionSubject
                .Where(x => x.Item1 != null)
                .Select(x => x.Item1)
                .Publish()
                .RefCount();

            // CombineLatest with a one-second interval makes ResultSelector run every second with
            // the newest subject value. This keeps elapsed time and speed decay moving even when
            // no new position arrives. The first emission comes only after the first interval
            // tick.
            KeyfigureObservable = Observable.Return<(PositionAdvanced, KeyfigureData)>((null, null))
                .Concat(positionSubject)
                .CombineLatest(Observable.Interval(TimeSpan.FromSeconds(1)), ResultSelector)
                .Publish()
                .RefCount();

            StatusChangedObservable = trackingStatusSubject
                .Publish()
                .RefCount();
        }

        public IObservable<KeyfigureData> KeyfigureObservable { get; }

        //Used for the route on the map and tracking service
        public IObservable<Position> PositionObservable { get; }

        public string EquipmentId { get; set; }

        public TrackingStatus Status
        {
            get => status;
            // Every assignment publishes a change notification, even if the value is the same. A
            // failing subscriber is logged here and is not thrown to the caller.
            private set
            {
                status = value;
                try
                {
                    trackingStatusSubject.OnNext(new TrackingStatusChanged(value));
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Failed to setting TrackingStatus");
                }
            }
        }

        public IObservable<TrackingStatusChanged> StatusChangedObservable { get; }

        /// <summary>
        /// Disposing the subject completes the position and key figure streams for their observers.
        /// Disposing the composite ends the constructor's subscriptions.
        /// </summary>
        public void Dispose()
        {
            positionSubject?.Dispose();
            toDispose?.Dispose();
        }

        public string ActivityId { get; private set; }


        public async Task<bool> RestoreState()
        {
            return await CrashRestoreState();
        }

        public Task PauseActivity()
        {
            logger.LogInformation("Pausing Activity");
            Status = TrackingStatus.Paused;
            // Captures the last emitted position and key figures as the reference point for
            // auto-unpause.
            pausePosition = positionSubject.Value;
         
            CrashProtectState();
            logger.LogInformation("Activity paused");
            return Task.CompletedTask;
        }

        public async Task ResumeActivity()
        {
            logger.LogInformation("Resuming Activity");
            // Passing true keeps the current activity id, step counts and track calculation state.
            // StartInternal already sets Started and saves the state, so the next two steps repeat
            // that.
            await StartInternal(true);
            Status = TrackingStatus.Started;
            CrashProtectState();
            logger.LogInformation("Activity resumed");
        }

        public async Task StartActivity()
        {
            logger.LogInformation("Start Activity");
            await StartInternal();
            logger.LogInformation("Activity started");
        }

        public async Task StopActivity()
        {
            // Calling stop more than once is harmless, because a stopped service returns early.
            if (Status == TrackingStatus.Stopped)
            {
                return;
            }

            logger.LogInformation("Stopping Activity");
#pragma warning disable CA1031 // Do not catch general exception types
            try
            {
                try
                {
                    // Sensor and locator shutdown errors are logged separately, so the activity
                    // record is still finalized.
                    await DisconnectSensorsAsync();
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Error disconnecting Sensors");
                }

                if (locator.IsListening)
                {
                    try
                    {
                        await locator.StopListeningAsync();
                    }
                    catch (Exception e)
                    {
                        logger.LogError(e, "Failed  StopListeningAsync");
                    }
                }

                var dataAccess = await DataAccess.Instance;

                var activity = await dataAccess.GetActivityByIdAsync(ActivityId);
                // Finalizes the stored activity with the finish time and the last key figures from
                // the calculation.
                activity.FinishTime = DateTimeOffset.Now;
                activity.IsCompleted = true;

                var keyfigureData = trackCalculation.LastKeyfigureData;

                if (keyfigureData != null)
                {
                    activity.AverageSpeed = keyfigureData.Get<double>(Keyfigures.AverageSpeed);
                    // A missing distance is stored as 0.0.
                    activity.Distance = keyfigureData.Get<double?>(Keyfigures.Distance) ?? 0.0;
                    activity.Ascend = keyfigureData.Get<double>(Keyfigures.Ascend);
                    activity.Descend = keyfigureData.Get<double>(Keyfigures.Descend);
                }

                await dataAccess.UpdateActivity(activity);
            }
            catch (Exception e)
            {
                logger.LogInformation(e, "Error stopping Activity");
            }
            finally
            {
                // Runs even if finalizing fails, so the service always ends up Stopped with no
                // activity id. The state saved afterwards then prevents a crash restore.
                Status = TrackingStatus.Stopped;
                ActivityId = null;
            }
            #pragma warning restore CA1031 // Do not catch general exception types

            logger.LogInformation("Activity stopped");

            CrashProtectState();
        }

        public void OnUnbind()
        {
            return;
        }

        /// <summary>
        /// Appends one line per position to a per-activity CSV file when raw saving is enabled.
        /// Write permission is requested once if missing and then checked again, so a denied
        /// request just skips the write.
        /// </summary>
        private async Task SaveRawData((Plugin.Geolocator.Abstractions.Position position, int counter) x)
        {
            try
            {
                if (AppSettings.SaveRawData)
                {
                    if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                    {
                        await Permissions.RequestAsync<Permissions.StorageWrite>();
                    }

                    if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() == PermissionStatus.Granted)
                    {
                        var fileName = $"ptr_activity_{ActivityId}_raw.csv";
                        var fullNamePath = Path.Combine(AppSettings.ActivityRawBasePath, fileName);
                        using (var sw = new StreamWriter(fullNamePath, true))
                        {
                            // The counter is the index from the position pipeline and is passed
                            // along with the raw position.
                            sw.WriteLine(new PositionAdvanced(x.position, x.counter));
                            sw.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogError(e, "Failed to save raw data");
            }
        }

        /// <summary>
        /// Called once per key figure tick, so step deltas add up between consecutive ticks.
        /// Example: baseline 1000, next reading 1012 gives a delta of 12 that is added to
        /// totalSteps, and the baseline becomes 1012.
        /// </summary>
        private void AddCurrentSensorDataToKeyfigure(EvsaTraSensorData sensorData, KeyfigureData keyfigure)
        {
            // Missing cadence or heart rate sensors give 0.
            keyfigure.Set(Keyfigures.CurCadence, sensorData?.BleCyclingSpeedAndCadence?.CrankRpm ?? 0);

            keyfigure.Set(Keyfigures.CurHeartRate, sensorData?.BleHeartRate?.BeatsPerMinute ?? 0);

            if (sensorData?.NativePedometer != null)
            {
                if (initialStepCount != null)
                {
                    // A reading below the baseline, for example 500 after 1012, clears the
                    // baseline. The subtraction then yields null, the delta becomes 0, and 500
                    // becomes the new baseline.
                    if (initialStepCount > sensorData.NativePedometer.CumulativeSteps)
                    {
                        initialStepCount = null;
                    }

                    var deltaSteps = Convert.ToUInt32((sensorData.NativePedometer.CumulativeSteps - initialStepCount).GetValueOrDefault());
                    totalSteps = totalSteps + deltaSteps;
                }

                initialStepCount = sensorData.NativePedometer?.CumulativeSteps;
                keyfigure.Set(Keyfigures.TotalSteps, totalSteps);

            }
        }

        /// <summary>
        /// Builds the key figures for each one-second tick from the latest subject value. A new
        /// object is created when no data exists yet.
        /// </summary>
        private KeyfigureData ResultSelector((PositionAdvanced pos, KeyfigureData data) x, long tick)
        {
            KeyfigureData data = x.data ?? new KeyfigureData();
            data.Set(Keyfigures.TimeTotal, DateTimeOffset.Now - trackCalculation.StartDate);
            data.Set(Keyfigures.CurrentTime, DateTimeOffset.Now);

            // With no position yet, the delta is zero, so no speed decay happens.
            var delta = DateTimeOffset.Now - (x.pos?.Timestamp ?? DateTimeOffset.Now);
            
            // If the last position is more than 9 seconds old, current speed is passed to Lerp
            // toward 0 with the ratio seconds/9. Example: 12 seconds gives 12/9 ≈ 1.33. A
            // resulting speed below 0.5 is set to 0.
            if(delta > TimeSpan.FromSeconds(9))
            {
                var lerpValue = delta.Seconds / 9.0;
                var newSpeed = data.Get<double>(Keyfigures.CurrentSpeed).Lerp(0.0, lerpValue);
                if(newSpeed < 0.5)
                {
                    newSpeed = 0.0;
                }
                data.Set(Keyfigures.CurrentSpeed, newSpeed);
            }


            // Without a sensor reading, the sensor figures are zeroed, but the step total is still
            // reported.
            if (lastDataFromSensor != null)
            {
                AddCurrentSensorDataToKeyfigure(lastDataFromSensor, data);
            }
            else
            {
                data.Set(Keyfigures.CurCadence, 0.0);
                data.Set(Keyfigures.CurrentPower, 0.0);
                data.Set(Keyfigures.CurHeartRate, 0.0);
                data.Set(Keyfigures.TotalSteps, totalSteps);
            }

            // While stopped, all accumulating figures are reported as zero, regardless of the data
            // left in the subject.
            if (Status == TrackingStatus.Stopped)
            {
                data.Set(Keyfigures.TimeTotal, TimeSpan.FromSeconds(0.0));
                data.Set(Keyfigures.TimeInMotion, TimeSpan.FromSeconds(0.0));
                data.Set(Keyfigures.TimeInPause, TimeSpan.FromSeconds(0.0));
                data.Set(Keyfigures.Distance, 0.0);
                data.Set(Keyfigures.Ascend, 0.0);
                data.Set(Keyfigures.Descend, 0.0);
                data.Set(Keyfigures.TotalSteps, (uint?) 0);

            }

            // Observers receive a copy, not the object held in the subject.
            return data.Copy();
        }

        private async Task ConnectOrKeepAliveSensorsAsync()
        {
            var sensors = sensorService.GetActivatedSensors();
            await sensorService.KeepSensorsAliveAsync(sensors);
        }

        private async Task DisconnectSensorsAsync()
        {
            var sensors = sensorService.GetActivatedSensors();
            foreach (var sensor in sensors)
            {
                // Disconnects only sensors that are both connected and marked as activated.
                if (sensorService.GetIsConnected(sensor) && sensor.IsActivated)
                {
                    await sensorService.DisconnectAsync(sensor);
                }
            }
        }

        /// <summary>
        /// Saves the status and activity id in app settings. CrashRestoreState reads them back, and
        /// a saved Stopped status means there is nothing to restore.
        /// </summary>
        private void CrashProtectState()
        {
            AppSettings.LastState = new TrackingState
            {
                Status = Status,
                TrackId = ActivityId
            };
        }

        /// <summary>
        /// Returns true only when a saved non-stopped state exists and restoring succeeds.
        /// Otherwise it returns false, and any error is logged.
        /// </summary>
        private async Task<bool> CrashRestoreState()
        {
            try
            {
                var savedState = AppSettings.LastState;
                if (savedState != null && savedState.Status != TrackingStatus.Stopped)
                {
                    logger.LogInformation("Trying Recovering from a crash or kill and restoring state.");

                    // The activity id, sport type and equipment come from the stored activity, so
                    // a resumed track continues in the same record.
                    ActivityId = savedState.TrackId;
                    var database = await DataAccess.Instance;

                    var activity = await database.GetActivityByIdAsync(ActivityId);
                    activity.Positions = await database.GetActivityPositions(ActivityId);
                    SportType = activity.SportType;
                    EquipmentId = activity.EquipmentId;

                    var list = activity.Positions.ToList();
                    var trackPoint = list.FirstOrDefault();
                    if (trackPoint != null)
                    {
                        // The elapsed time is measured from the first stored point, not from the
                        // time the restore runs.
                        trackCalculation.StartDate = trackPoint.Timestamp;
                    }

                    foreach (var activityPosition in list)
                    {
                        var position = activityPosition.ToPosition();
                        (PositionAdvanced poss, KeyfigureData data) result = trackCalculation.NewPosition(position, true);

                        if (result.poss != null)
                        {
                            if (result.data != null)
                            {
                                positionSubject.OnNext((result.poss, result.data));
                            }

                            if (result.poss.CumulativeSteps.HasValue)
                            {
                                // The last stored cumulative step value becomes the running total.
                                totalSteps = result.poss.CumulativeSteps.Value;
                            }
                        }
                    }

                    // Setting Paused before resuming publishes a paused notification, and
                    // ResumeActivity then restarts listening and sensors without creating a new
                    // activity.
                    Status = TrackingStatus.Paused;
                    await ResumeActivity();
                    return true;
                }
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception e)
            {
                logger.LogError(e, "Failed to restore crashed State");
            }
            #pragma warning restore CA1031 // Do not catch general exception types

            return false;
        }

        private async Task StartInternal(bool resuming = false)
        {
            // Listening starts only if it is not already active, so resume after pause does not
            // start it twice.
            if (!locator.IsListening)
            {
                await locator.StartListeningAsync(UpdateInterval, trackCalculationParameters.MinimumDistance);
            }
#pragma warning disable CA1031 // Do not catch general exception types
            try
            {
                await ConnectOrKeepAliveSensorsAsync();
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error connecting Sensors");
            }

            // A fresh start resets the steps, the shared pedometer baseline and the calculation,
            // then creates and stores a new activity under a new GUID id.
            if (!resuming)
            {
                totalSteps = 0;
                initialStepCount = null;
                trackCalculation.Reset();
                ActivityId = Guid.NewGuid().ToString("D");

                var dataAccess = await DataAccess.Instance;
                var activity = new EvsaTra.Common.Persistence.Model.Activity
                {
                    Id = ActivityId,
                    EquipmentId = EquipmentId,
                    IsCompleted = false,
                    SportType = SportType,
                    StartTime = DateTime.Now,
                    Name = SportType.ToString("G"),
                    RecorededOnDevice = true
                };

                ActivityId = activity.Id;

                await dataAccess.AddActivity(activity);

                // Pushes initial key figures without a position, so the key figure stream has data
                // while PositionObservable stays silent.
                positionSubject.OnNext((null, trackCalculation.CalculateKeyFigures(null, null)));
            }

            // Started is set only after the activity exists, so position updates are processed
            // only once an ActivityId is available for storage.
            Status = TrackingStatus.Started;
            CrashProtectState();
        }

        private async Task StoreLocation(PositionAdvanced filteredLocation)
        {
            // A null position throws here. The position pipeline's try/catch logs that error.
            if (filteredLocation == null) throw new ArgumentNullException(nameof(filteredLocation));

            // Maps the processed position to a stored track point under the current activity id.
            // Both distance fields take the absolute distance.
            var trackPoint = new ActivityPosition
            {
                ActivityId = ActivityId,
                Lat = filteredLocation.Latitude,
                Lon = filteredLocation.Longitude,
                Speed = filteredLocation.Speed,
                Timestamp = filteredLocation.Timestamp,
                Counter = filteredLocation.Counter,

                Accuracy = filteredLocation.Accuracy,
                Elevation = filteredLocation.Altitude,
                Bearing = filteredLocation.Heading,
                Cadence = filteredLocation.Cadence,
                Heartrate = filteredLocation.HeartRate,

                Steps = filteredLocation.Steps,
                CumulativeSteps = filteredLocation.CumulativeSteps,
                DistanceToPrevious = filteredLocation.DistanceToPrevious,
                AbsoluteDistance = filteredLocation.AbsoluteDistance,
                Distance = filteredLocation.AbsoluteDistance,
            };

            var dataAccess = await DataAccess.Instance;
            var result = await dataAccess.AddActivityPosition(trackPoint);
            Trace.WriteLine($"Inserted postion {result}");
        }
    }
}
