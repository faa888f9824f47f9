/*
 * Lets the user take a photo with the camera or pick images from the gallery, and hands the actual
 * work to the injected camera and gallery services. The pick-or-capture methods first initialize
 * the media plugin and check that some source exists. They then choose a method: an action sheet
 * when both sources are available, otherwise the only one there is. The single and multiple flows
 * convert the services' results into the result shape the caller asked for, so a camera image can
 * come back as a list and a gallery list as one item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Extensions.Logging;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;

namespace EvsaTra.Services
{
    public class MediaService : IMediaService
    {
        private readonly ICameraService cameraService;
        private readonly IUserDialogs dialogs;
        private readonly IGalleryService galleryService;
        private readonly ILogger logger;

        [Xamarin.Forms.Internals.Preserve]
        public MediaService([NotNull] IUserDialogs dialogs,
            IGalleryService galleryService,
            ICameraService cameraService,
            [NotNull] ILoggerFactory loggerFactory)
        {
            if (loggerFactory == null)
                throw new ArgumentNullException(nameof(loggerFactory));

            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
            this.galleryService = galleryService;
            this.cameraService = cameraService;
            logger = loggerFactory.CreateLogger(GetType());
        }

        public bool IsTakeAvailable => cameraService.IsAvailable;
        public bool IsPickAvailable => galleryService.IsAvailable;
        /// <summary>
        /// True when at least one source works; the pick-or-capture methods return null instead of
        /// a result when neither does.
        /// </summary>
        public bool IsAvailable => cameraService.IsAvailable || galleryService.IsAvailable;

        public async Task<Result<Media>> PickOrCaptureAsync(bool crop = false)
        {
            await Plugin.Media.CrossMedia.Current.Initialize();
            if (!IsAvailable)
                return null;

            // The returned string is compared with the localized button captions, so the chosen
            // action-sheet button decides the branch; the cancel caption matches neither.
            var method = await PromptMethodIfNecessaryAsync(false);
            if (method == AppResources.MediaCapture)
            {
                return await CaptureAsync(crop);
            }

            if (method == AppResources.MediaPick)
            {
                return await PickAsync(crop);
            }

            // Reached when the action sheet is cancelled, so the caller gets null rather than a
            // cancelled result.
            return null;
        }

        public async Task<Result<IReadOnlyList<Media>>> PickOrCaptureMultipleAsync()
        {
            await Plugin.Media.CrossMedia.Current.Initialize();
            if (!IsAvailable)
                return null;

            var method = await PromptMethodIfNecessaryAsync(true);
            if (method == AppResources.MediaCapture)
            {
                // The camera gives one image, which is wrapped in a one-element list; a cancel
                // maps to the cancelled result, and any other outcome, including a null result,
                // maps to the failed one.
                var result = await CaptureAsync();
                if (result?.IsOk == true)
                    return new Result<IReadOnlyList<Media>>(new List<Media> { result.Value });
                if (result?.IsCanceled == true)
                    return Result<IReadOnlyList<Media>>.CancelledResult;
                return Result<IReadOnlyList<Media>>.FailedResult;
            }

            if (method == AppResources.MediaPick)
            {
                return await PickMultipleAsync();
            }

            // Cancelling the prompt here yields a result around an empty read-only list rather
            // than null, unlike the single-item method.
            return new Result<IReadOnlyList<Media>>(new ReadOnlyCollection<Media>(new List<Media>()), false, true, null);
        }

        public async Task<Result<IReadOnlyList<Media>>> PickMultipleAsync()
        {
            // The gallery is asked for multiple selection without cropping, and its result is
            // passed through unchanged.
            return await galleryService.PickAsync(true, false);
        }

        public async Task<Result<Media>> PickAsync(bool crop = false)
        {
            // A single pick still gets a list from the gallery; the first item is kept, and the
            // second argument is true only when exactly one item came back.
            var result = await galleryService.PickAsync(false, crop);
            if (result?.IsOk == true)
                return new Result<Media>(result.Value.FirstOrDefault(), result.Value.Count == 1);
            if (result?.IsCanceled == true)
                return Result<Media>.CancelledResult;
            return Result<Media>.FailedResult;
        }

        public async Task<Result<Media>> CaptureAsync(bool crop = false)
        {
            return await cameraService.CaptureImageAsync(crop);
        }

        private async Task<string> PromptMethodIfNecessaryAsync(bool multiple)
        {
            string method = null;
            var title = multiple ? AppResources.MediaPromptMultipleTitle : AppResources.MediaPromptTitle;
            var pickMethod = AppResources.MediaPick;
            // With both sources, the user chooses from an action sheet with capture, pick and
            // cancel buttons; with one source, that source is chosen without a prompt.
            if (IsTakeAvailable && IsPickAvailable)
                method = await dialogs.ActionSheetAsync(title, AppResources.CommonCancel, null, null,
                    AppResources.MediaCapture, AppResources.MediaPick);
            else if (IsPickAvailable)
                method = pickMethod;
            else if (IsTakeAvailable)
                method = AppResources.MediaCapture;
            // Null when neither source is available or the sheet gave no choice.
            return method;
        }
    }
}
