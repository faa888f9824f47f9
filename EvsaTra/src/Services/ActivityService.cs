/*
 * Synchronizes locally stored activities, with their track positions and photos, against the
 * remote server, using the API client and the shared DataAccess database. SyncAllActivities holds
 * a one-permit semaphore and first pushes each activity that GetActivities(false) returns, through
 * SyncActivity. It then pulls remote activities in pages of ten through PullRemoteActivities.
 * SyncActivity uploads one activity with PushToServer and merges the server's copy back with
 * MergeIntoDb, then uploads that activity's unsynced media with PushActivityMedia. MergeIntoDb
 * maps a server DTO onto a new or existing Activity and rebuilds its positions with per-point step
 * deltas and smoothed gradients. DeleteActivity only sets a flag on the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MethodTimer;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Api.Models.Image;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Tracking;
using Xamarin.Essentials;

namespace EvsaTra.Services
{
    /// <summary>
    /// The MethodTimer Time attribute has timing added around the methods of this class.
    /// </summary>
    [Time]
    public sealed class ActivityService : IDisposable
    {
        readonly IEvsaTraClient client;
        /// <summary>
        /// Has a single permit, so only one SyncAllActivities run proceeds at a time; the other
        /// public methods do not take it.
        /// </summary>
        readonly SemaphoreSlim syncLock = new SemaphoreSlim(1, 1);
        readonly IDataTransformerService dataTransformerService;
        readonly ILogger logger;
        /// <summary>
        /// Invoked on every merge and push to get a Mapper, rather than holding one instance for
        /// the service's lifetime.
        /// </summary>
        readonly Func<Mapper> mapperFactory;

        [Preserve]
        public ActivityService(IEvsaTraClient client, IDataTransformerService dataTransformerService, Func<Mapper> mapperFactory, ILogger logger)
        {
            this.client = client;
            this.dataTransformerService = dataTransformerService;
            this.mapperFactory = mapperFactory;
            this.logger = logger;
        }

        public void Dispose()
        {
            syncLock?.Dispose();
        }

        /// <summary>
        /// Uploads the activity's unsynced media one at a time and stops at the first failure. It
        /// returns false if the activity is not found, and true when nothing is left to upload,
        /// because ok starts true and the loop then never runs.
        /// </summary>
        public async Task<bool> PushActivityMedia(string localActivityId, IProgress<int> progress = null)
        {
            try
            {
                var db = await DataAccess.Instance;
                var activity = await db.GetActivityByIdAsync(localActivityId);
                if (activity == null)
                {
                    return false;
                }

                activity.Media = await db.GetActivityMedia(localActivityId);
                var remoteActivityAcid = activity.RemoteId;
                var unsyncedMedia = activity.Media.Where(x => x.IsSynced == false).ToList();

                var ok = true;
                logger.LogTrace("Bilder hochladen " + unsyncedMedia.Count);
                progress?.Report(0);

                // Images that fail to load are left out of this list, so they are skipped here and
                // stay unsynced for a later call.
                var pictures = await PrepareImagesForUploadAsync(unsyncedMedia, remoteActivityAcid);

                // The ok condition ends the loop after the first failed or throwing upload, and
                // the remaining pictures wait for the next call.
                for (int i = 0; i < pictures.Count && ok; ++i)
                {
                    try
                    {
                        var pair = pictures[i];
                        logger.LogTrace($"Image upload started: {pair.restPic.PictureFileName} Size:{pair.restPic.PictureBytes.Length / 1024}kB");
                        var pushed = await client.PushActivityMediaAsync(pair.restPic).ConfigureAwait(true);
                        // The sync flag is stored per item right away, so a retry after a failure
                        // sends only the pictures still marked unsynced.
                        pair.activityMedia.IsSynced = pushed;
                        await db.UpdateActivityMedia(pair.activityMedia);

                        ok = pushed;
                        logger.LogTrace("Image upload finished: " + (ok ? "success" : "failed"));
                        // The percentage counts prepared pictures; for example, with 4 pictures,
                        // finishing the third (i = 2) reports 3 / 4 * 100 = 75.
                        progress?.Report((int)((i + 1) / (pictures.Count * 1.0) * 100.0));
                    }
                    catch (Exception ex)
                    {
                        // A thrown upload counts as a failure: it clears ok and so ends the loop.
                        logger.LogError(ex, "Error PushActivityMedia");
                        ok = false;
                    }
                }

                progress?.Report(100);
                return ok;
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error PushActivityMedia");
                return false;
            }
            finally
            {
                // Runs on every exit path, including the not-found return and the outer catch, so
                // a caller always ends at 100.
                progress?.Report(100);
            }
        }

        /// <summary>
        /// Builds one upload payload per media item and pairs it with its database row, so the
        /// row's sync flag can be updated after the push. A null orientation is passed as 1. An
        /// item that throws is logged and left out.
        /// </summary>
        async Task<List<(RestPicture restPic, ActivityMedia activityMedia)>> PrepareImagesForUploadAsync(List<ActivityMedia> activityMedia, string remoteActivityId)
        {
            var pictures = new List<(RestPicture restPic, ActivityMedia activityMedia)>();

            foreach (var am in activityMedia)
            {
                try
                {
                    var fileName = System.IO.Path.GetFileName(am.MediaFilePath);

                    var picBytes = await dataTransformerService.GetPictureBytes(am.MediaFilePath, (ushort)(am.MediaOrientation ?? 1));

                    // Converted to device local time in the colon-separated EXIF DateTimeOriginal
                    // layout; a null Timestamp gives a null string.
                    var dateTime = am.Timestamp?.LocalDateTime.ToString("yyyy:MM:dd HH:mm:ss");
                    var restPic = new RestPicture
                    {
                        Acid = remoteActivityId,
                        PictureBytes = picBytes,
                        PictureFileName = fileName,
                        DateTimeOriginal = dateTime,
                        Latitude = am.Latitude,
                        Longitude = am.Longitude
                    };
                    pictures.Add((restPic, am));
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Failed to load Image: " + am.MediaOrientation);
                }
            }

            return pictures;
        }

        /// <summary>
        /// Returns true only if both the push and the pull succeed. The acquired flag makes sure
        /// Release is called only after WaitAsync has returned. A cancellation while waiting is
        /// caught, returns false and does not release, because releasing a permit that was never
        /// taken would overfill the semaphore.
        /// </summary>
        public async Task<bool> SyncAllActivities(DateTimeOffset start, TimeSpan duration, CancellationToken ct = default, IProgress<SyncProgress> progress = null)
        {
            var acquired = false;
            try
            {
                await syncLock.WaitAsync(ct);
                acquired = true;
                // The push runs first, so activities that SyncActivity merged into the database
                // are already stored when the pull reads the local id list.
                var pushed = await this.PushLocalActivities(ct, progress);

                var pulled = await this.PullRemoteActivities(start, duration, ct, progress);
                return pushed && pulled;
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error SyncAllActivities");
                return false;
            }
            finally
            {
                if (acquired)
                {
                    syncLock.Release();
                }
            }
        }

        /// <summary>
        /// Requests remote activities in pages of at most ten. Each request carries the remote ids
        /// of the activities from GetActivities(true) and the window from duration before start up
        /// to start. Exceptions are not caught here; they reach SyncAllActivities, which returns
        /// false.
        /// </summary>
        async Task<bool> PullRemoteActivities(DateTimeOffset start, TimeSpan duration, CancellationToken ct = default, IProgress<SyncProgress> progress = null)
        {
            var totalCount = 0;
            var db = await DataAccess.Instance;
            List<ActivityDto> activityResults;
            do
            {
                // The id list is read again on every pass, after the previous batch has been
                // merged.
                var localActivities = await db.GetActivities(true);
                var acids = localActivities.Select(x => x.RemoteId).ToList();
                var syncActivityDto = new SyncActivityDto
                {
                    ActivityIdList = acids,
                    From = new DateTimeOffset(start.DateTime - duration),
                    To = start,
                    MaxActivities = 10
                };
                activityResults = await client.SyncActivitiesAsync(syncActivityDto, ct);

                var batchCount = activityResults.Count;
                totalCount += activityResults.Count;
                // Reports the count before this batch against the running total; for example,
                // after a second full batch it reports 10 of 20.
                progress?.Report(SyncProgress.Upload(totalCount - batchCount, totalCount));

                foreach (var r in activityResults)
                {
                    await this.MergeIntoDb(r);
                }
            } while (activityResults.Count == 10);

            return true;
        }

        /// <summary>
        /// Syncs each local activity in turn and returns true only if every one succeeded; an empty
        /// list also yields true. A false result does not stop the others, but an exception, such
        /// as the one PushToServer throws, aborts the remaining activities and returns false.
        /// </summary>
        async Task<bool> PushLocalActivities(CancellationToken ct = default, IProgress<SyncProgress> progress = null)
        {
            try
            {
                var result = new List<bool>();
                var db = await DataAccess.Instance;
                var activities = await db.GetActivities(false);
                var index = 0;
                foreach (var activity in activities)
                {
                    // Reported before each sync, so the last report is (n - 1) of n.
                    progress?.Report(SyncProgress.Upload(index, activities.Count));
                    result.Add(await this.SyncActivity(activity.Id, ct) == true);
                    index++;
                }

                return result.All(x => x == true);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error pushing local Activities");
                return false;
            }
        }

        /// <summary>
        /// Progress goes to 0, then to 50 after the server push; the media upload's 0 to 100 is
        /// mapped onto 50 to 100. When the activity is not found locally, the push is skipped, and
        /// PushActivityMedia then returns false for the same id.
        /// </summary>
        [Time]
        public async Task<bool> SyncActivity(string localActivityId, CancellationToken token = default, IProgress<int> progress = null)
        {
            progress?.Report(0);
            var db = await DataAccess.Instance;
            var activity = await db.GetActivityByIdAsync(localActivityId);
            if (activity != null)
            {
                activity.Media = await db.GetActivityMedia(localActivityId);
                // These loaded positions matter to MergeIntoDb: if the server copy has no Points,
                // they are the positions written back.
                activity.Positions = await db.GetActivityPositions(localActivityId);
                var activityDto = await PushToServer(activity.Id, token);
                progress?.Report(50);

                if (activityDto != null)
                {
                    // Passing the local activity keeps its Id and makes MergeIntoDb update it
                    // instead of inserting a new record.
                    await this.MergeIntoDb(activityDto, activity);
                }
                else
                {
                    return false;
                }
            }

            var mediaPushed = await this.PushActivityMedia(localActivityId, new Progress<int>(x =>
            {
                // For example, media progress at 50 is reported as 50 + 25 = 75.
                progress?.Report(50 + (x / 2));
            }));

            progress?.Report(100);

            return mediaPushed;
        }

        /// <summary>
        /// Maps a server activity onto an existing Activity, or onto a new one with a fresh GUID.
        /// The record is saved before its positions so that the positions can refer to its Id.
        /// Points, when present, are rebuilt into positions that replace the stored ones.
        /// </summary>
        [Time]
        async Task MergeIntoDb(ActivityDto result, Activity activity = null)
        {
            var mapper = mapperFactory.Invoke();
            var isUpdate = activity != null;
            var db = await DataAccess.Instance;

            if (activity == null)
            {
                activity = new Activity
                {
                    Id = Guid.NewGuid().ToString("D")
                };
            }

            mapper.Map(result, activity);

            // Assigned after Map so these values override whatever the mapping set.
            activity.IsSync = true;
            activity.IsCompleted = true;
            activity.RemoteId = result.Acid;
            activity.Name = result.Name;

            if (isUpdate)
            {
                await db.UpdateActivity(activity);
            }
            else
            {
                await db.AddActivity(activity);
            }

            if (result?.Points != null)
            {
                activity.Positions = new List<ActivityPosition>();

                var positions = result.Points.ToList();
                var count = result.Points.Count;
                var movingAverage = new MovingAverage(20);

                for (var j = 0; j < count; j++)
                {
                    var p = positions[j];
                    // Steps stays 0 at the first point or when either cumulative count is null;
                    // for example, cumulative counts of 100 then 130 give 30.
                    double steps = 0;
                    double grad = 0;
                    if (j > 0)
                    {
                        var lastPoint = positions[j - 1];
                        if (p.Steps != null && lastPoint.Steps != null)
                        {
                            steps = p.Steps.Value - lastPoint.Steps.Value;
                        }

                        // The first two points keep a gradient of 0; from the third on, each
                        // gradient comes from the change since the previous point, with a null
                        // elevation change treated as 0.
                        if (j > 1)
                        {
                            var deltaDistance = p.Distance - lastPoint.Distance;
                            var deltaAltitude = p.Elevation - lastPoint.Elevation;
                            grad = TrackCalculationExtensions.CalculateGradient(deltaAltitude ?? 0d, deltaDistance);
                            movingAverage.Add(grad);
                            // The stored gradient is the value the 20-sample MovingAverage returns
                            // after this sample, not the raw gradient.
                            grad = movingAverage.CalcMovingValue();
                        }
                    }

                    // Missing latitude, longitude, speed and elevation become 0. Accuracy is fixed
                    // at 1 and Bearing at 0. CumulativeSteps keeps the server count, while Steps
                    // holds the delta.
                    var position = new ActivityPosition
                    {
                        ActivityId = activity.Id,
                        Activity = activity,
                        Lat = p.Lat ?? 0,
                        Lon = p.Lon ?? 0,
                        Speed = p.Speed ?? 0,
                        Timestamp = p.TimeStamp,
                        Counter = j,
                        Gradient = grad,
                        Distance = p.Distance,
                        Accuracy = 1,
                        Elevation = p.Elevation ?? 0,
                        Bearing = 0,
                        Cadence = p.Cadence,
                        Heartrate = p.Heartrate,
                        CumulativeSteps = p.Steps,
                        Steps = steps
                    };

                    activity.Positions.Add(position);
                }
            }

            // Deleting before adding keeps a repeated merge from duplicating positions; with no
            // positions, the stored ones are left untouched.
            if (activity.Positions.Any())
            {
                await db.DeleteActivityPositions(activity.Id);
                await db.AddActivityPositions(activity.Positions);
            }
        }

        /// <summary>
        /// Reloads the activity by id, builds an import DTO with sharing enabled and every position
        /// mapped to a point, and pushes it. It throws when no remote id comes back; otherwise it
        /// returns the server's stored copy, fetched by that id, which becomes the source for the
        /// merge.
        /// </summary>
        [Time("Activity: '{activity}'")]
        async Task<ActivityDto> PushToServer(string activityId, CancellationToken token)
        {
            var db = await DataAccess.Instance;
            var activity = await db.GetActivityByIdAsync(activityId);
            activity.Positions = await db.GetActivityPositions(activityId);
            activity.Media = await db.GetActivityMedia(activityId);

            var dto = new ImportActivityV3Dto
            {
                Activity = new ActivityInfo
                {
                    Fk_EqId = activity.EquipmentId,
                    ImportDevice = $"{DeviceInfo.Manufacturer} {DeviceInfo.Model} {DeviceInfo.Platform} {DeviceInfo.VersionString}",
                    Name = activity.Name,
                    SportType = (int)activity.SportType,
                    Comment = activity.Comment,
                    ConditionValue = activity.Condition
                },
                Share = true
            };

            var mapper = mapperFactory.Invoke();
            var points = new List<ImportActivityItemDto>(activity.Positions.Count);
            foreach (var p in activity.Positions)
            {
                points.Add(mapper.Map<ImportActivityItemDto>(p));
            }
            dto.Data = points;

            var acid = await client.PushActivityAsync(dto, token).ConfigureAwait(false);
            if (string.IsNullOrEmpty(acid))
            {
                throw new Exception("Failed to push activity");
            }

            return await client.GetActivityAsync(acid);
        }

        /// <summary>
        /// A soft delete: the record stays in the database with IsDeleted set. Any exception,
        /// including a missing activity, is logged and returns false.
        /// </summary>
        public async Task<bool> DeleteActivity(string activityId)
        {
            try
            {
                var db = await DataAccess.Instance;

                var activity = await db.GetActivityByIdAsync(activityId);

                activity.IsDeleted = true;

                return await db.UpdateActivity(activity);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Fehler beim löschen einer Aktivität");
                return false;
            }
        }
    }
}
