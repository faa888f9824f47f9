using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using EvsaTra.Api;
using EvsaTra.Common.Persistence;
using EvsaTra.Core;
using EvsaTra.Devices;
using EvsaTra.Sensors;
using EvsaTra.Services.Interfaces;
using EvsaTra.Tracking;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.Views.Cockpit;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using Phone = EvsaTra.Host.Program;

namespace EvsaTra.Tests.App
{
    public class CockpitTests : IDisposable
    {
        private const double Step = 0.00002; // degrees between fixes: 2.22 m north, 1.52 m east
        private static readonly double StepMeters = Step * Math.PI / 180 * 6371000;
        private readonly string dir = Path.Combine(AppHost.Home, "cockpit-" + Guid.NewGuid().ToString("N"));

        public CockpitTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("EVSATRA_GPX_INTERVAL_MS", "200");
        }

        public void Dispose()
        {
            foreach (var name in new[] { "EVSATRA_GPX", "EVSATRA_GPX_INTERVAL_MS", "EVSATRA_PICTURES" }) Environment.SetEnvironmentVariable(name, null);
        }

        /// <summary>Fixes 200 ms apart: the first at (0, 0), then per leg "count" fixes each moved by (north, east) steps.</summary>
        private static List<(int n, int e)> Walk(params (int n, int e, int count)[] legs)
        {
            var points = new List<(int n, int e)> { (0, 0) };
            foreach (var leg in legs)
                for (var i = 0; i < leg.count; i++) points.Add((points[^1].n + leg.n, points[^1].e + leg.e));
            return points;
        }

        private void UseGpx(IEnumerable<(int n, int e)> points)
        {
            var t0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
            var file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".gpx");
            File.WriteAllText(file, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>" + string.Concat(points.Select((p, i) =>
                FormattableString.Invariant($"<trkpt lat=\"{47 + p.n * Step:F6}\" lon=\"{8 + p.e * Step:F6}\"><ele>{400 + p.n * 0.5:F1}</ele><time>{t0.AddMilliseconds(200 * i):o}</time></trkpt>"))) + "</trkseg></trk></gpx>");
            Environment.SetEnvironmentVariable("EVSATRA_GPX", file);
        }

        private static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 400 && !await AppHost.Run(condition); i++) await Task.Delay(50);
            Assert.True(await AppHost.Run(condition));
        }

        private static double Distance(KeyfigureData data) => data.Get(Keyfigures.Distance) ?? 0;

        /// <summary>Signs in, shows the cockpit and chooses the bicycle and an equipment the server holds.</summary>
        private static async Task<CockpitViewModel> OpenCockpit()
        {
            await AppHost.SignInAsync("cockpit-rider");
            while (await AppHost.Run(() => Phone.Answer(null))) { } // dialogs other tests left open
            var vm = await AppHost.Run(async () =>
            {
                if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                await Shell.Current.GoToAsync("//cockpit");
                Phone.Show(Phone.CurrentPage(Application.Current), true);
                return AppHost.Get<CockpitViewModel>();
            });
            var selection = await AppHost.Run(() => AppHost.Get<EquipmentSportTypeSelectionViewModel>());
            await AppHost.Run(() => { selection.RefreshCommand.Execute(null); return true; });
            await Until(() => !selection.IsRefreshing);
            var bicycle = EvsaTra.Core.SportTypesEnum.bicycle;
            await AppHost.Run(() => selection.SelectedSportType = selection.SportTypes.First(s => s.Type == bicycle));
            await Until(() => (selection.Equipments.FirstOrDefault() ?? selection.Selected)?.SportType == bicycle);
            var equipment = await AppHost.Run(() =>
            {
                selection.SelectedEquipmentCommand.Execute(selection.Equipments.FirstOrDefault() ?? selection.Selected);
                selection.ConfirmSelectionCommand.Execute(null);
                return selection.Selected;
            });
            Assert.Equal(equipment.Id, vm.CurrentEquipment?.Id);
            return vm;
        }

        [Fact]
        public async Task RecordingIsUploadedWithTheGpxDistanceAndPicture()
        {
            var vm = await OpenCockpit();
            UseGpx(Walk((0, 0, 2), (1, 0, 24)));
            var pictures = Path.Combine(dir, "pictures");
            Directory.CreateDirectory(pictures);
            using (var bitmap = new SKBitmap(1600, 1200))
            {
                bitmap.Erase(SKColors.Red);
                File.WriteAllBytes(Path.Combine(pictures, "red.png"), bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
            }

            Environment.SetEnvironmentVariable("EVSATRA_PICTURES", pictures);
            var fixes = 0;
            using var counting = AppHost.Get<IPositionService>().PositionChanges.Subscribe(_ => Interlocked.Increment(ref fixes));
            try
            {
                await AppHost.Run(() => { vm.StartCommand.Execute(null); return true; });
                await Until(() => fixes == 27);
                await Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 24 * StepMeters) < 0.1);
                Assert.InRange(vm.LastKeyFigure.Get(Keyfigures.CurrentSpeed), 10, 12.5);
                Assert.True(vm.LastKeyFigure.Get(Keyfigures.Ascend) > 0);
                var id = await AppHost.Run(() => AppHost.Get<IEvsaTraTrackingService>().ActivityId);

                await AppHost.Run(() => { vm.StopCommand.Execute(null); return true; });
                Assert.Contains("finish the activity", await AppHost.AnswerAsync("Yes"));
                var stored = await AppHost.Run(async () => (await (await DataAccess.Instance).GetActivityPositions(id)).Count);
                await Until(() => (Phone.CurrentPage(Application.Current) as ActivityFinishedPage)?.ViewModel.Activity?.Id == id);
                var finished = await AppHost.Run(() => ((ActivityFinishedPage)Phone.CurrentPage(Application.Current)).ViewModel);
                await AppHost.Run(() => { finished.AddMediaCommand.Execute(null); return true; });
                await AppHost.AnswerAsync("Choose from gallery");
                await Until(() => finished.Media.Count == 1);
                await AppHost.Run(() => { (finished.Comment, finished.Condition) = ("Windy", 2); finished.SaveCommand.Execute(null); return true; });

                string acid = null; // the activity's id on the server, once it and its picture are uploaded
                for (var i = 0; i < 100 && acid == null; i++, await Task.Delay(100))
                    acid = await AppHost.Run(async () => (await (await DataAccess.Instance).GetActivityMedia(id)).All(m => m.IsSynced)
                        ? (await (await DataAccess.Instance).GetActivityByIdAsync(id)).RemoteId : null);
                var client = AppHost.Get<IEvsaTraClient>();
                var remote = await AppHost.Run(() => client.GetActivityAsync(acid));
                Assert.Equal(24 * StepMeters, remote.Distance.Value * 1000, 0);
                Assert.Equal(("Windy", 2), (remote.Comment, remote.Condition));
                Assert.Equal(stored, remote.Points.Count);
                var feed = await AppHost.Run(() => client.GetNewsFeedAsync(0, 50));
                Assert.Single(feed.Single(f => f.ActivityId == acid).ResultActivity3);
            }
            finally
            {
                await AppHost.Run(async () => { await AppHost.Get<IEvsaTraTrackingService>().StopActivity(); return true; });
            }
        }

        [Fact]
        public async Task PauseLeavesTheWayWalkedWhilePausedOut()
        {
            var vm = await OpenCockpit();
            // 10 steps north, a stop, a 15 m detour east and back, a stop, 12 steps north
            UseGpx(Walk((0, 0, 2), (1, 0, 10), (0, 0, 6), (0, 1, 5), (0, -1, 5), (0, 0, 6), (1, 0, 12)));
            var fixes = 0;
            using var counting = AppHost.Get<IPositionService>().PositionChanges.Subscribe(_ => Interlocked.Increment(ref fixes));
            try
            {
                await AppHost.Run(() => { vm.StartCommand.Execute(null); return true; });
                await Until(() => fixes >= 15);
                await AppHost.Run(() => { vm.PauseCommand.Execute(null); return true; });
                await Until(() => vm.Status == TrackingStatus.Paused);
                await Until(() => fixes >= 31);
                var paused = Distance(vm.LastKeyFigure);
                await AppHost.Run(() => { vm.ResumeCommand.Execute(null); return true; });
                await Until(() => vm.Status == TrackingStatus.Running);
                await Until(() => fixes == 47);

                Assert.Equal(10 * StepMeters, paused, 1);
                await Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 22 * StepMeters) < 0.1);
            }
            finally
            {
                await AppHost.Run(async () => { await AppHost.Get<IEvsaTraTrackingService>().StopActivity(); return true; });
            }
        }

        [Fact]
        public async Task StartWhileTheLastRecordingRunsResumesIt()
        {
            await OpenCockpit();
            var tracking = AppHost.Get<IEvsaTraTrackingService>();
            // the program before the restart, with its own tracking service and GPS, killed after 10 steps
            var gps = new GpxPositionService();
            var before = await AppHost.Run(() => new EvsaTraTrackingService(AppHost.Get<ILoggerFactory>(), gps, AppHost.Get<IEvsaTraSensorService>()));
            UseGpx(Walk((0, 0, 2), (1, 0, 10)));
            var fixes = 0;
            using (gps.PositionChanges.Subscribe(_ => Interlocked.Increment(ref fixes)))
            {
                await AppHost.Run(async () => { await before.StartActivity(); return true; });
                await Until(() => fixes == 13);
                await Task.Delay(300);
            }

            await gps.StopListeningAsync();
            before.Dispose();
            UseGpx(Walk((1, 0, 10)).Select(p => (p.n + 10, p.e)));
            try
            {
                var page = await AppHost.Run(() => Phone.CurrentPage(new EvsaTra.App()));
                Assert.IsType<CockpitPage>(page);
                var vm = await AppHost.Run(() => new CockpitViewModel(AppHost.Get<ILoggerFactory>(), AppHost.Get<IBatteryService>(), AppHost.Get<IMapper>()));

                await Until(() => vm.Status == TrackingStatus.Running && tracking.ActivityId == before.ActivityId);
                await Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 20 * StepMeters) < 0.1);
                await AppHost.Run(async () => { await tracking.StopActivity(); return true; });
                var activity = await AppHost.Run(async () => await (await DataAccess.Instance).GetActivityByIdAsync(before.ActivityId));
                Assert.Equal(20 * StepMeters, activity.Distance, 1);
            }
            finally
            {
                await AppHost.Run(async () => { await tracking.StopActivity(); return true; });
            }
        }
    }
}
