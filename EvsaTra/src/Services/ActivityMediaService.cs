/*
 * Attaches picked media to a stored activity, up to AppConstants.MaxMediaPerActivity per activity.
 * SaveActivityMedia loads the activity and its stored media from DataAccess and walks the prompted
 * items in order. It skips items whose original path is already stored, hands the rest to Save,
 * and stops with a warning once the limit is hit. Save builds an ActivityMedia row and fills
 * missing coordinates from the activity's recorded positions. It then upserts the row and appends
 * it to the in-memory list that the caller's checks read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FFImageLoading;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.ViewModels.FieldTesting;

namespace EvsaTra.Services
{
    public sealed class ActivityMediaService
    {
        private readonly IUserDialogs dialogs;
        private readonly IImageService imageService;

        public ISnackbarService Snackbar { get; }

        [Preserve]
        public ActivityMediaService([NotNull] IUserDialogs dialogs, [NotNull] IImageService imageService, ISnackbarService snackbar)
        {
            Snackbar = snackbar;
            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
            this.imageService = imageService ?? throw new ArgumentNullException(nameof(imageService));
        }

        /// <summary>
        /// Returns how many prompted items were used, or 0 if the activity is not found. Example:
        /// with a limit of 10, 8 stored and 5 new prompted items, items 0 and 1 are saved. The
        /// count reaches 10 on item 1, so 2 is returned.
        /// </summary>
        public async Task<int> SaveActivityMedia([NotNull] string activityId, [NotNull] IReadOnlyList<Media> promptedMedia, bool isTracking = false)
        {
            if (activityId == null) throw new ArgumentNullException(nameof(activityId));
            if (promptedMedia == null) throw new ArgumentNullException(nameof(promptedMedia));

            var da = await DataAccess.Instance;
            var activity = await da.GetActivityByIdAsync(activityId);

            if (activity == null)
            {
                Snackbar.ShowError(AppResources.MediaAddError);
                return 0;
            }

            // Loaded first so the limit and duplicate checks start from what is already stored;
            // Save appends to this same collection.
            activity.Media = await da.GetActivityMedia(activityId);

            int i;

            // If Media is null, the lifted comparison is false, so the loop never runs and 0 is
            // returned.
            for (i = 0; i < promptedMedia.Count && activity.Media?.Count() < AppConstants.MaxMediaPerActivity; i++)
            {
                var item = promptedMedia[i];
                // Items without an original path are always saved. Others are saved only when no
                // stored media has that path as FileUrl, which is where Save puts
                // OriginalFilePath.
                if (string.IsNullOrEmpty(item.OriginalFilePath) || activity.Media?.Any(x => x.FileUrl == item.OriginalFilePath) != true)
                {
                    await Save(activity, item, isTracking);

                    if ((activity.Media?.Count() ?? 0) >= AppConstants.MaxMediaPerActivity)
                    {
                        Snackbar.ShowWarning(string.Format(AppResources.MediaAddWarningMaxCountExceeded, AppConstants.MaxMediaPerActivity));
                        i++;
                        break;
                    }
                }
                else
                {
                    Snackbar.ShowWarning(string.Format(AppResources.MediaAlreadyAddedWarning, Path.GetFileName(item.FilePath)));
                }
            }

            // This counts examined items, duplicates included; the item that reached the limit is
            // counted too.
            return i;
        }

        private async Task Save([NotNull] Activity activity, Media media, bool isTracking)
        {
            if (activity == null) throw new ArgumentNullException(nameof(activity));
            var activityMedia = new ActivityMedia
            {
                MediaFilePath = media.FilePath,
                FileUrl = media.OriginalFilePath,
                Activity = activity,
                ActivityId = activity.Id
            };

            if (media.Metadata != null)
            {
                activityMedia.Longitude = media.Metadata.GpsLongitude;
                activityMedia.Latitude = media.Metadata.GpsLatitude;
                activityMedia.Timestamp = media.Metadata.OriginalTimestamp;
                activityMedia.MediaOrientation = media.Metadata.Orientation;
            }

            // Coordinates missing from metadata come from the position nearest the media time
            // within [t - 1 min, t + 1 min). For example, of positions 50 s before and 20 s after,
            // the one 20 s after wins.
            if (activityMedia.Longitude == null || activityMedia.Latitude == null)
            {
                if (activityMedia.Timestamp != null)
                {
                    var minTimestamp = activityMedia.Timestamp.Value.AddMinutes(-1);
                    var maxTimestamp = activityMedia.Timestamp.Value.AddMinutes(1);
                    var matchingPosition = activity.Positions?
                        .Where(x => x.Timestamp >= minTimestamp && x.Timestamp < maxTimestamp)
                        .ToArray()?
                        .OrderBy(x => Math.Abs((x.Timestamp - activityMedia.Timestamp.Value).TotalSeconds))
                        .FirstOrDefault();

                    if (matchingPosition != null)
                    {
                        activityMedia.Latitude = matchingPosition.Lat;
                        activityMedia.Longitude = matchingPosition.Lon;
                    }
                }

                // Outside tracking, media without a timestamp takes the last recorded position.
                // During tracking its coordinates stay as the metadata left them.
                if (!isTracking)
                {
                    if (activityMedia.Timestamp == null)
                    {
                        var lastPos = activity.Positions?.LastOrDefault();

                        if (lastPos != null)
                        {
                            activityMedia.Latitude = lastPos.Lat;
                            activityMedia.Longitude = lastPos.Lon;
                        }
                    }
                }
            }

            await (await DataAccess.Instance).UpsertActivityMedia(activityMedia);
            // Added here so the caller's next count and duplicate check include the new row.
            activity.Media?.Add(activityMedia);
            imageService.LoadFile(activityMedia.MediaFilePath);
        }
    }
}
