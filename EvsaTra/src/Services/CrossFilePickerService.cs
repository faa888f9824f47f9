/*
 * Lets the user pick one or more GPX files through the Xamarin.Essentials file picker and returns
 * their full paths wrapped in a Result. If the picker is dismissed, it returns a cancelled result
 * instead. The single-file overload calls the multi-file one with allowMultiple set to false and
 * takes the first path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Core;
using Xamarin.Essentials;

namespace EvsaTra.Services
{
    public class CrossFilePickerService : IFilePickerService
    {
        /// <inheritdoc />
        public bool IsAvailable => true;

        /// <inheritdoc />
        public async Task<Result<IReadOnlyList<string>>> PickAsync(string title, bool allowMultiple, params string[] extensionFilter)
        {
            // File types are fixed per platform: GPX and generic binary MIME types on Android, the
            // GPX type identifier on iOS.
            var pickOptions = new PickOptions
            {
                FileTypes = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    { DevicePlatform.Android, new[] { "application/gpx+xml", "application/octet-stream", "application/gpx" } },
                    { DevicePlatform.iOS, new[] { "com.topografix.gpx" } },
                })
            };

            IReadOnlyList<FileResult> resultValue;

            if (!allowMultiple)
            {
                var result = await FilePicker.PickAsync(pickOptions);

                // A null result from the picker means the user dismissed it without choosing a
                // file.
                if (result == null)
                {
                    return Result<IReadOnlyList<string>>.CancelledResult;
                }

                resultValue = new List<FileResult> { result };
            }
            else
            {
                var result = await FilePicker.PickMultipleAsync(pickOptions);

                if (result == null)
                {
                    return Result<IReadOnlyList<string>>.CancelledResult;
                }

                resultValue = result.ToList();
            }

            // Null entries are dropped before reading FullPath, so the list can be shorter than
            // what the picker returned. An empty list is still an Ok result, not a cancellation.
            return new Result<IReadOnlyList<string>>(resultValue.Where(x => x != null).Select(x => x?.FullPath).ToList().AsReadOnly());
        }

        /// <inheritdoc />
        public async Task<Result<string>> PickAsync(string title, params string[] extensionFilter)
        {
            var resultValue = await PickAsync(title, false, extensionFilter);

            if (resultValue.IsOk)
            {
                return new Result<string>(resultValue.Value.FirstOrDefault());
            }

            // Any non-Ok result from the inner call, not only a cancellation, is reported as
            // cancelled.
            return Result<string>.CancelledResult;
        }
    }
}
