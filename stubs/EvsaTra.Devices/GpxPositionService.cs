// Stand-in for the phone's GPS: replays the track points of the GPX file that EVSATRA_GPX names,
// one fix per EVSATRA_GPX_INTERVAL_MS (default: the interval the app asks for). Fix times keep
// the file's spacing, counted from the start of listening; a fix's speed is the track's there.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using EvsaTra.Core;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Devices
{
    public class GpxPositionService : IPositionService
    {
        private readonly Subject<Position> positions = new Subject<Position>();
        /// <summary>
        /// Never fed, so PositionErrors sends nothing whatever happens.
        /// </summary>
        private readonly Subject<GeolocationStatus> errors = new Subject<GeolocationStatus>();
        private Timer timer;
        private Position last;

        public bool IsListening => timer != null;

        public IObservable<Position> PositionChanges => positions.AsObservable();

        public IObservable<GeolocationStatus> PositionErrors => errors.AsObservable();

        public static string GpxPath => Environment.GetEnvironmentVariable("EVSATRA_GPX");

        public Task<GeolocationStatus> GetStatusAsync() =>
            Task.FromResult(File.Exists(GpxPath ?? string.Empty) ? GeolocationStatus.Available : GeolocationStatus.Unavailable);

        public static Position[] ReadTrack(string path)
        {
            var doc = XDocument.Load(path);
            var points = doc.Descendants().Where(e => e.Name.LocalName == "trkpt" || e.Name.LocalName == "rtept").ToList();
            var times = points.Select(p => (DateTimeOffset?)(p.Elements().FirstOrDefault(e => e.Name.LocalName == "time") is XElement t
                ? DateTimeOffset.Parse(t.Value, CultureInfo.InvariantCulture) : null)).ToList();
            var start = DateTimeOffset.UtcNow;
            var first = times.FirstOrDefault(t => t.HasValue);
            var track = points.Select((p, i) => new Position(
                double.Parse(p.Attribute("lat").Value, CultureInfo.InvariantCulture),
                double.Parse(p.Attribute("lon").Value, CultureInfo.InvariantCulture))
            {
                Altitude = p.Elements().FirstOrDefault(e => e.Name.LocalName == "ele") is XElement ele
                    ? double.Parse(ele.Value, CultureInfo.InvariantCulture) : 0,
                Accuracy = 5,
                AltitudeAccuracy = 5,
                Timestamp = first.HasValue && times[i].HasValue ? start + (times[i].Value - first.Value) : start.AddSeconds(i)
            }).ToArray();
            // A GPS fix carries its speed: here the track's, from the previous point.
            for (var i = 1; i < track.Length; i++)
            {
                var seconds = (track[i].Timestamp - track[i - 1].Timestamp).TotalSeconds;
                track[i].Speed = seconds > 0 ? GeolocatorUtils.CalculateDistance(track[i - 1], track[i]) * 1000 / seconds : 0;
            }

            return track;
        }

        /// <summary>
        /// minimumDistance is ignored, where Plugin.Geolocator holds back fixes until the device
        /// has moved that far; here each track point is sent in turn, from a timer thread rather
        /// than the main thread, and after the last one nothing more comes while IsListening stays
        /// true until StopListeningAsync.
        /// </summary>
        public Task<bool> StartListeningAsync(TimeSpan interval, double minimumDistance)
        {
            if (IsListening || !File.Exists(GpxPath ?? string.Empty)) return Task.FromResult(false);
            var track = ReadTrack(GpxPath);
            var shift = DateTimeOffset.UtcNow - (track.FirstOrDefault()?.Timestamp ?? DateTimeOffset.UtcNow);
            var period = int.TryParse(Environment.GetEnvironmentVariable("EVSATRA_GPX_INTERVAL_MS"), out var ms) ? TimeSpan.FromMilliseconds(ms) : interval;
            var next = 0;
            timer = new Timer(_ =>
            {
                if (next >= track.Length) return;
                last = new Position(track[next++]) { Timestamp = track[next - 1].Timestamp + shift };
                positions.OnNext(last);
            }, null, period, period);
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            timer?.Dispose();
            timer = null;
            return Task.FromResult(true);
        }

        public Task<Position> GetLastKnownLocationAsync() =>
            Task.FromResult(last ?? (File.Exists(GpxPath ?? string.Empty) ? ReadTrack(GpxPath).FirstOrDefault() : null));
    }
}
