// Stand-in for the phone's Xamarin.Forms platform: one main thread that runs queued calls in
// order, timers and an animation ticker that really tick, device metrics of a phone, no drawing.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Host
{
    public sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public Thread Thread { get; private set; }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        /// <summary>
        /// Unlike the base SynchronizationContext, which runs the callback on the calling thread, a
        /// call from another thread is queued to the main thread and the caller blocks until it has
        /// run.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) d(state);
            else Invoke(() => d(state)).Wait();
        }

        public void Post(Action action) => queue.Add(action);

        public Task Invoke(Action action) => Invoke(() => { action(); return Task.FromResult(true); });

        /// <summary>Runs an async call on the main thread, its continuations too.</summary>
        public Task<T> Invoke<T>(Func<Task<T>> call)
        {
            var done = new TaskCompletionSource<T>();
            Post(async () =>
            {
                try { done.SetResult(await call()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        /// <summary>Runs queued calls on the calling thread until <see cref="Stop"/>.</summary>
        public void Run()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                // Where an exception left unhandled on Android's main thread ends the app, here it
                // is printed and the loop goes on with the next call.
                try { action(); HostPlatformServices.AttachPages(); }
                catch (Exception e) { Console.WriteLine($"[main thread] {e}"); }
            }
        }

        public void Stop() => queue.CompleteAdding();
    }

    internal class HostTicker : Ticker
    {
        private readonly MainLoop loop;
        private Timer timer;

        public HostTicker(MainLoop loop) => this.loop = loop;

        protected override void EnableTimer() =>
            timer = new Timer(_ => loop.Post(() => SendSignals(16)), null, 16, 16);

        protected override void DisableTimer() => timer?.Dispose();
    }

    internal class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed phone metrics whatever the host's screen, where Android reports the device's own
        /// display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    internal class HostSystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, so the Device.Styles entries that Android's provider fills in are
        /// not found here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Forms' own cache (downloaded images) in the app's data folder.</summary>
    internal class FolderStorage : IIsolatedStorageFile
    {
        private static string Full(string path) => Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTime(Full(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    /// <summary>The map renderer's part: it keeps what the map shows and draws nothing.</summary>
    public class MapRenderer : EvsaTra.Map.ITrackerMapManager
    {
        public System.Collections.Generic.List<Xamarin.Forms.Maps.Position> Positions { get; } = new System.Collections.Generic.List<Xamarin.Forms.Maps.Position>();
        public Xamarin.Forms.Maps.Position[] TargetRoute { get; private set; }

        public void AddPosition(params Xamarin.Forms.Maps.Position[] positions) => Positions.AddRange(positions);
        public void ResetAll() { ResetPositions(); ResetTargetRoute(); }
        public void ResetTargetRoute() => TargetRoute = null;
        public void ResetPositions() => Positions.Clear();
        public void SetTargetRoute(Xamarin.Forms.Maps.Position[] track) => TargetRoute = track;
        public void SetMapType(EvsaTra.Config.TrackingMapType mapType) { }
        public void PanCamera(double lat, double lon, float zoom, float? bearing = null, float? tilt = null) { }
    }

    public class HostPlatformServices : IPlatformServices
    {
        private readonly MainLoop loop;

        public HostPlatformServices(MainLoop loop) => this.loop = loop;

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(action);

        public Ticker CreateTicker() => new HostTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 17, NamedSize.Large => 22,
            NamedSize.Header => 20, NamedSize.Title => 24, NamedSize.Subtitle => 16, NamedSize.Caption => 12,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            await new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();

        /// <summary>
        /// Only printed; on Android the link is handed to an app that opens it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Post(() =>
            {
                if (!callback()) timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => loop.Stop();

        /// <summary>
        /// Every view measures 100 by 40 whatever its content or constraints, where Android
        /// measures the view's native renderer.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));

        /// <summary>The renderers' part: pages on screen are platform-enabled, so their alerts and dialogs go out.</summary>
        public static void AttachPages()
        {
            var main = Application.Current?.MainPage;
            if (main == null) return;
            var pages = new[] { main, (main as Shell)?.CurrentPage }.Concat(main.Navigation.NavigationStack).Concat(main.Navigation.ModalStack);
            foreach (var page in pages.Where(p => p != null && !p.IsPlatformEnabled)) page.IsPlatformEnabled = true;
        }

        /// <summary>Sets up Xamarin.Forms as the phone's platform does.</summary>
        public static void Init(MainLoop loop)
        {
            Device.PlatformServices = new HostPlatformServices(loop);
            Device.Info = new HostDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
        }
    }
}
