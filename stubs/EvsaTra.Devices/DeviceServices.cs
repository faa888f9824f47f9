// Stand-ins for the phone's own services that the app resolves: GPS status, battery options,
// keyboard, camera and gallery (pictures taken from the folder that EVSATRA_PICTURES names, with their
// EXIF orientation) and the native sensors (this host has none).
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaTra.Common;
using EvsaTra.Core;
using EvsaTra.Sensors;
using EvsaTra.Services;
using EvsaTra.Services.Interfaces;
using SkiaSharp;

namespace EvsaTra.Devices
{
    public class GpsStatusService : IGpsStatusService
    {
        public Task<bool> PromptGpsEnableAsync() => Task.FromResult(true);
    }

    public class BatteryService : IBatteryService
    {
        public void StartSetting() => Console.WriteLine("[battery] energy settings opened");

        public bool CheckIsIgnoringBatteryOptimizations() => true;
    }

    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
        }
    }

    public class PictureFolderService : ICameraService, IGalleryService
    {
        private static string Folder => Environment.GetEnvironmentVariable("EVSATRA_PICTURES");

        private static List<Media> Pictures() => Directory.Exists(Folder ?? string.Empty)
            ? Directory.GetFiles(Folder).Where(f => new[] { ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f).Select(f => new Media { FilePath = f, OriginalFilePath = f, Metadata = new MediaMetadata { OriginalTimestamp = File.GetLastWriteTime(f), Orientation = Orientation(f) } }).ToList()
            : new List<Media>();

        /// <summary>The picture's EXIF orientation (1 to 8), as the phone's media library hands it on.</summary>
        private static ushort Orientation(string file)
        {
            using var codec = SKCodec.Create(file);
            return (ushort)(codec?.EncodedOrigin ?? SKEncodedOrigin.TopLeft);
        }

        public bool IsAvailable => Pictures().Count > 0;

        /// <summary>
        /// crop is ignored and no camera opens: each call hands back the first picture by file
        /// name, or a cancelled result when the folder is unset, missing or holds no .jpg, .jpeg or
        /// .png file.
        /// </summary>
        public Task<Result<Media>> CaptureImageAsync(bool crop = false) =>
            Task.FromResult(Pictures().FirstOrDefault() is Media m ? new Result<Media>(m) : Result<Media>.CancelledResult);

        /// <summary>
        /// makeSquare is ignored and no chooser opens: with allowMultiple every picture in the
        /// folder comes back at once, otherwise only the first.
        /// </summary>
        public Task<Result<IReadOnlyList<Media>>> PickAsync(bool allowMultiple, bool makeSquare = false)
        {
            var pictures = Pictures();
            if (pictures.Count == 0) return Task.FromResult(Result<IReadOnlyList<Media>>.CancelledResult);
            return Task.FromResult(new Result<IReadOnlyList<Media>>(allowMultiple ? pictures : pictures.Take(1).ToList()));
        }
    }

    public class NativeSensorService : INativeSensorService
    {
        public IObservable<ImmutableList<NativeSensor>> Sensors => Observable.Return(ImmutableList<NativeSensor>.Empty);

        public IObservable<SensorDataBase> WhenSensorDataReceived => Observable.Never<SensorDataBase>();

        public Task<IReadOnlyList<NativeSensor>> GetAvailableSensorsAsync() => Task.FromResult<IReadOnlyList<NativeSensor>>(new List<NativeSensor>());

        public bool IsAvailable(NativeSensor nativeSensor) => false;

        public Task ConnectAsync(NativeSensor sensor) => Task.CompletedTask;

        public Task DisconnectAsync(NativeSensor sensor) => Task.CompletedTask;

        public bool GetIsConnected(NativeSensor sensor) => false;

        public SensorStatus GetStatus(NativeSensor sensor) => SensorStatus.Disconnected;

        public void Dispose()
        {
        }
    }
}
