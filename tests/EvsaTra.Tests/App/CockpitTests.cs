/*
 * Drives the cockpit and field-test flows end to end through AppHost. App code runs on the main
 * loop with AppHost.Run, conditions are polled with AppHost.Until, and dialogs are answered with
 * AppHost.AnswerAsync. Rides are replayed from GPX files that UseGpx writes from a Walk of north
 * and east steps. The GPX times and EVSATRA_GPX_INTERVAL_MS both place fixes 200 ms apart, so
 * every expected distance is a whole multiple of StepMeters. The app lives for the whole run, so
 * tests that start a recording stop it in a finally block, and the environment variables set here
 * are cleared in Dispose.
 */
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
using EvsaTra.Resources;
using EvsaTra.Sensors;
using EvsaTra.Services.Interfaces;
using EvsaTra.Tracking;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.Views.Cockpit;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using SportTypesEnum = EvsaTra.Core.SportTypesEnum;
using Xunit;
using Phone = EvsaTra.Host.Program;

namespace EvsaTra.Tests.App
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor and Dispose bracket every
    /// single test.
    /// </summary>
    public class CockpitTests : IDisposable
    {
        private const double Step = 0.00002; // degrees between fixes: 2.22 m north, 1.52 m east
        /// <summary>
        /// One step of latitude in metres on a sphere of radius 6371 km is 0.00002 × π/180 ×
        /// 6371000 ≈ 2.2239 m, so 24 steps north come to about 53.37 m.
        /// </summary>
        private static readonly double StepMeters = Step * Math.PI / 180 * 6371000;
        /// <summary>
        /// Each test instance gets its own subfolder under the run's temporary home, so GPX and
        /// picture files of different tests never share a folder.
        /// </summary>
        private readonly string dir = Path.Combine(AppHost.Home, "cockpit-" + Guid.NewGuid().ToString("N"));

        public CockpitTests()
        {
            Directory.CreateDirectory(dir);
            // The replay pace for GPX fixes, which matches the 200 ms spacing of the trkpt times
            // that UseGpx writes.
            Environment.SetEnvironmentVariable("EVSATRA_GPX_INTERVAL_MS", "200");
        }

        public void Dispose()
        {
            // Clearing the variables keeps a later test that does not set them from replaying this
            // test's track or picking this test's pictures.
            foreach (var name in new[] { "EVSATRA_GPX", "EVSATRA_GPX_INTERVAL_MS", "EVSATRA_PICTURES" }) Environment.SetEnvironmentVariable(name, null);
        }

        /// <summary>Fixes 200 ms apart: the first at (0, 0), then per leg "count" fixes each moved by (north, east) steps.</summary>
        private static List<(int n, int e)> Walk(params (int n, int e, int count)[] legs)
        {
            // The start point is always included, so a walk has one point more than the sum of the
            // leg counts. For example, Walk((0, 0, 2), (1, 0, 24)) yields 1 + 2 + 24 = 27 points.
            var points = new List<(int n, int e)> { (0, 0) };
            foreach (var leg in legs)
                for (var i = 0; i < leg.count; i++) points.Add((points[^1].n + leg.n, points[^1].e + leg.e));
            return points;
        }

        private void UseGpx(IEnumerable<(int n, int e)> points)
        {
            // Point i is stamped t0 + 200·i ms from this fixed start.
            var t0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
            var file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".gpx");
            // Coordinates are written with invariant formatting around 47° N, 8° E. Elevation
            // rises 0.5 m per north step, so any northward leg produces ascent.
            File.WriteAllText(file, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>" + string.Concat(points.Select((p, i) =>
                FormattableString.Invariant($"<trkpt lat=\"{47 + p.n * Step:F6}\" lon=\"{8 + p.e * Step:F6}\"><ele>{400 + p.n * 0.5:F1}</ele><time>{t0.AddMilliseconds(200 * i):o}</time></trkpt>"))) + "</trkseg></trk></gpx>");
            // Every test here calls UseGpx before starting or resuming the recording that should
            // replay the track. A new file name per call lets one test switch tracks.
            Environment.SetEnvironmentVariable("EVSATRA_GPX", file);
        }

        /// <summary>
        /// A key-figure set without a distance counts as 0, so Until loops that compare distances
        /// keep polling instead of failing on null.
        /// </summary>
        private static double Distance(KeyfigureData data) => data.Get(Keyfigures.Distance) ?? 0;

        /// <summary>Signs in, shows the cockpit and chooses the sport type and an equipment the server holds for it.</summary>
        private static async Task<CockpitViewModel> OpenCockpit(SportTypesEnum sportType = SportTypesEnum.bicycle)
        {
            // All cockpit tests share this user, so they see the same equipment on the server.
            await AppHost.SignInAsync("cockpit-rider");
            // Loops until Answer reports that no dialog was pending; a leftover dialog would
            // otherwise take the answers meant for this test.
            while (await AppHost.Run(() => Phone.Answer(null))) { } // dialogs other tests left open
            var vm = await AppHost.Run(async () =>
            {
                // The main page is replaced only when it is not already an AppShell, so an
                // existing shell and its navigation are kept.
                if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                await Shell.Current.GoToAsync("//cockpit");
                Phone.Show(Phone.CurrentPage(Application.Current), true);
                return AppHost.Get<CockpitViewModel>();
            });
            var selection = await AppHost.Run(() => AppHost.Get<EquipmentSportTypeSelectionViewModel>());
            // The command is not awaited, so the next line polls IsRefreshing to know when the
            // refresh has ended.
            await AppHost.Run(() => { selection.RefreshCommand.Execute(null); return true; });
            await AppHost.Until(() => !selection.IsRefreshing);
            await AppHost.Run(() => selection.SelectedSportType = selection.SportTypes.First(s => s.Type == sportType));
            // Choosing a sport type reloads the equipment list asynchronously. Waiting until the
            // first listed equipment, or the current selection when the list is empty, belongs to
            // that sport type avoids confirming equipment of the previous sport.
            await AppHost.Until(() => (selection.Equipments.FirstOrDefault() ?? selection.Selected)?.SportType == sportType);
            var equipment = await AppHost.Run(() =>
            {
                // Uses the same fallback as the wait above: with no listed equipment, the already
                // selected one is confirmed again.
                selection.SelectedEquipmentCommand.Execute(selection.Equipments.FirstOrDefault() ?? selection.Selected);
                selection.ConfirmSelectionCommand.Execute(null);
                return selection.Selected;
            });
            // The confirmation must reach the cockpit view model, which is a separate object from
            // the selection view model.
            Assert.Equal(equipment.Id, vm.CurrentEquipment?.Id);
            return vm;
        }

        /// <summary>A 160 x 120 JPEG whose EXIF orientation 6 says it is seen turned by 90 degrees.</summary>
        private static byte[] SidewaysJpeg()
        {
            // A plain red landscape image, 160 wide by 120 high; the test later checks that the
            // server's copy comes back taller than it is wide.
            using var bitmap = new SKBitmap(160, 120);
            bitmap.Erase(SKColors.Red);
            var jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
            var exif = new byte[] { 0xFF, 0xE1, 0, 34, 0x45, 0x78, 0x69, 0x66, 0, 0, 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x12, 1, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
            // The byte table is spliced in right after the JPEG's two-byte start marker, ahead of
            // the rest of the encoded image.
            return jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray();
        }

        [Fact]
        public async Task RunningIsUploadedWithTheGpxDistanceAndTenTurnedPictures()
        {
            var vm = await OpenCockpit(SportTypesEnum.run); // the server's fallback equipment for running
            // The walk gives 27 fixes: three at the start point, then 24 north steps of 2.22 m,
            // for an expected distance of 24 × StepMeters ≈ 53.37 m.
            UseGpx(Walk((0, 0, 2), (1, 0, 24)));
            var pictures = Path.Combine(dir, "pictures");
            Directory.CreateDirectory(pictures);
            // Twelve pictures, two more than the limit, so adding media must stop at ten and warn.
            for (var i = 0; i < 12; i++) File.WriteAllBytes(Path.Combine(pictures, $"p{i:D2}.jpg"), SidewaysJpeg());

            Environment.SetEnvironmentVariable("EVSATRA_PICTURES", pictures);
            var fixes = 0;
            // Fixes may be published from another thread, hence Interlocked; the subscription is
            // disposed when the test ends.
            using var counting = AppHost.Get<IPositionService>().PositionChanges.Subscribe(_ => Interlocked.Increment(ref fixes));
            try
            {
                await AppHost.Run(() => { vm.StartCommand.Execute(null); return true; });
                // This waits until all 27 points have been replayed; the distance may still lag
                // behind, so it is awaited separately.
                await AppHost.Until(() => fixes == 27);
                await AppHost.Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 24 * StepMeters) < 0.1);
                // A step of 2.22 m per 200 ms fix is about 11.1 per second, which lies inside the
                // asserted window.
                Assert.InRange(vm.LastKeyFigure.Get(Keyfigures.CurrentSpeed), 10, 12.5);
                // Elevation rises 0.5 m per north step in the GPX, so ascent must be positive.
                Assert.True(vm.LastKeyFigure.Get(Keyfigures.Ascend) > 0);
                // Read while the recording runs; this local id keys the positions and media
                // checked below.
                var id = await AppHost.Run(() => AppHost.Get<IEvsaTraTrackingService>().ActivityId);

                await AppHost.Run(() => { vm.StopCommand.Execute(null); return true; });
                // Stopping asks for confirmation. AnswerAsync returns the dialog text, which must
                // mention finishing the activity.
                Assert.Contains("finish the activity", await AppHost.AnswerAsync("Yes"));
                // The number of positions stored locally for the activity, compared later with the
                // points the server received.
                var stored = await AppHost.Run(async () => (await (await DataAccess.Instance).GetActivityPositions(id)).Count);
                // Waits for the finished page of this very activity, not of one that an earlier
                // test left behind.
                await AppHost.Until(() => (Phone.CurrentPage(Application.Current) as ActivityFinishedPage)?.ViewModel.Activity?.Id == id);
                var finished = await AppHost.Run(() => ((ActivityFinishedPage)Phone.CurrentPage(Application.Current)).ViewModel);
                // SignInTests.Printed returns what was printed while the block ran. The limit
                // warning, formatted with 10, has to appear in it.
                var printed = await SignInTests.Printed(async () =>
                {
                    await AppHost.Run(() => { finished.AddMediaCommand.Execute(null); return true; });
                    await AppHost.AnswerAsync("Choose from gallery");
                    // Twelve files are offered, but only 10 may be attached.
                    await AppHost.Until(() => finished.Media.Count == 10);
                    return true;
                });
                Assert.Contains(string.Format(AppResources.MediaAddWarningMaxCountExceeded, 10), printed);
                // Comment and condition are set before saving, so the server copy can be checked
                // for them.
                await AppHost.Run(() => { (finished.Comment, finished.Condition) = ("Windy", 2); finished.SaveCommand.Execute(null); return true; });

                string acid = null; // the activity's id on the server, once it and its picture are uploaded
                // Polls up to 100 × 100 ms. The remote id is taken only once every media item is
                // marked synced, so the feed below already lists all pictures.
                for (var i = 0; i < 100 && acid == null; i++, await Task.Delay(100))
                    acid = await AppHost.Run(async () => (await (await DataAccess.Instance).GetActivityMedia(id)).All(m => m.IsSynced)
                        ? (await (await DataAccess.Instance).GetActivityByIdAsync(id)).RemoteId : null);
                var client = AppHost.Get<IEvsaTraClient>();
                var remote = await AppHost.Run(() => client.GetActivityAsync(acid));
                // The server's distance is multiplied by 1000 to compare it in metres, rounded to
                // zero decimals.
                Assert.Equal(24 * StepMeters, remote.Distance.Value * 1000, 0);
                Assert.Equal(("Windy", 2, EvsaTra.Api.SportTypesEnum.Run), (remote.Comment, remote.Condition, remote.SportType));
                // Every locally stored position must have reached the server.
                Assert.Equal(stored, remote.Points.Count);
                var feed = await AppHost.Run(() => client.GetNewsFeedAsync(0, 50));
                // The feed entry's ResultActivity3 is expected to list the ten uploaded pictures.
                var uploaded = feed.Single(f => f.ActivityId == acid).ResultActivity3;
                Assert.Equal(10, uploaded.Count);
                using var http = new System.Net.Http.HttpClient();
                using var picture = SKBitmap.Decode(await http.GetByteArrayAsync(AppHost.Server.Urls.First() + uploaded.First().RelUrl));
                // The source was 160 × 120 with a turned orientation, so a portrait result means
                // the turn was applied to the stored pixels.
                Assert.True(picture.Width < picture.Height);
            }
            finally
            {
                // Stops again unconditionally, so no recording is left running for the next test,
                // even if an assertion failed.
                await AppHost.Run(async () => { await AppHost.Get<IEvsaTraTrackingService>().StopActivity(); return true; });
            }
        }

        [Fact]
        public async Task EquipmentSelectionIsNotBusyOnceLoaded()
        {
            await AppHost.SignInAsync("cockpit-rider");
            var selection = await AppHost.Run(() => AppHost.Get<EquipmentSportTypeSelectionViewModel>());
            await AppHost.Run(() => { selection.RefreshCommand.Execute(null); return true; });
            await AppHost.Until(() => !selection.IsRefreshing);

            // After a completed refresh, IsBusy must be false as well as IsRefreshing.
            Assert.False(await AppHost.Run(() => selection.IsBusy));
        }

        /// <summary>
        /// Creates a field test as the signed-in user and returns the server's full record. Value
        /// throws if the create returned no id.
        /// </summary>
        private static Task<FieldTestDto> NewFieldTest(string name) => AppHost.Run(async () =>
        {
            var client = AppHost.Get<IEvsaTraClient>();
            var id = await client.CreateFieldTest(new FieldTestCreateDto { Name = name, Manufacturer = "Acme", Model = "Trail", ModelYear = 2024 });
            return await client.GetFieldTestAsync(id.Value);
        });

        [Fact]
        public async Task SecondFieldTestChosenInTheCockpitTakesTheNotes()
        {
            await AppHost.SignInAsync("tester");
            var cockpit = await AppHost.Run(() => AppHost.Get<CockpitViewModel>());
            var list = await AppHost.Run(() => AppHost.Get<FieldTestSelectionViewModel>());
            try
            {
                // Two names with a random suffix: the second selection must replace the first
                // rather than be ignored because a test is already chosen.
                foreach (var name in new[] { "First ", "Second " }.Select(n => n + Guid.NewGuid().ToString("N")[..8]))
                {
                    var test = await NewFieldTest(name);
                    await AppHost.Run(async () =>
                    {
                        // what the selection list sends once the user confirms the test and its bike is loaded
                        var details = await AppHost.Get<EvsaTra.Services.FieldTestService>().LoadFieldTestWithDetailsAsync(test.Id);
                        // The bike is built locally from the test's equipment id; only its id,
                        // name and sport type are filled in.
                        var bike = new EvsaTra.Common.Persistence.Model.Equipment { Id = test.EquipmentId, Name = name, SportType = SportTypesEnum.bicycle };
                        MessagingCenter.Send(list, FieldTestSelectionViewModel.FieldTestSelectedMessage, new FieldTestSelectionMessageData { Equipment = bike, FieldTest = details });
                        return true;
                    });

                    // Both the cockpit and the field-testing view model must switch to each newly
                    // chosen test, including the second.
                    Assert.Equal(test.Id, await AppHost.Run(() => cockpit.CurrentFieldTest?.Id));
                    Assert.Equal(test.Id, await AppHost.Run(() => AppHost.Get<EvsaTra.ViewModels.FieldTesting.FieldTestingViewModel>().FieldTest.Id));
                }
            }
            finally
            {
                // Clears the chosen field test in app state, so later tests start without one.
                await AppHost.Run(() => { AppHost.Get<EvsaTra.Services.IAppStateService>().SetFieldTest(null); return true; });
            }
        }

        [Fact]
        public async Task QrScannedBeforeTheFieldTestsAreLoadedChoosesTheTest()
        {
            await AppHost.SignInAsync("tester");
            // The test is created as the field tester, and then the signed-in user changes, so the
            // scanner is not yet a member.
            var test = await NewFieldTest("Scanned " + Guid.NewGuid().ToString("N")[..8]);
            await AppHost.SignInAsync("cockpit-scanner");
            // A fresh view model rather than the one from AppHost.Get, so its field tests have not
            // been loaded when the scan arrives. It is disposed in finally.
            var vm = await AppHost.Run(() => new FieldTestSelectionViewModel(AppHost.Get<ILoggerFactory>(), AppHost.Get<IMapper>(), AppHost.Get<EvsaTra.Services.IAppStateService>()));
            try
            {
                await AppHost.Run(() => { vm.ScanFieldTestQr.Execute(null); return true; });
                // The scan command opens ScanQrPage modally; the test waits for it to be on top
                // before feeding it a result.
                await AppHost.Until(() => Shell.Current.Navigation.ModalStack.LastOrDefault() is EvsaTra.Views.FieldTesting.ScanQrPage);
                // Started without awaiting, so the confirmation it raises can be answered first;
                // the task is awaited only after the answer.
                var join = AppHost.Run(async () => { await ((EvsaTra.Views.FieldTesting.ScanQrPage)Shell.Current.Navigation.ModalStack.Last()).HandleResult("https://join.test/" + test.ShortId); return true; });
                Assert.Contains(test.Name, await AppHost.AnswerAsync("Yes"));
                await join;

                // Without any load having been waited for, the scanned test must already be the
                // view model's choice.
                Assert.Equal(test.Id, vm.FieldTest?.Id);
            }
            finally
            {
                vm.Dispose();
            }
        }

        [Fact]
        public async Task PreviewMapKeepsTheCornersOfTheTrack()
        {
            // 46 points, 11 m and 7.6 m apart, in three legs at right angles
            var track = Walk((1, 0, 15), (0, 1, 15), (-1, 0, 15)).Select((p, i) => new EvsaTra.Common.Persistence.Model.ActivityPosition { Counter = i, Lat = 47 + p.n * 5 * Step, Lon = 8 + p.e * 5 * Step }).ToList();
            // Reads the single polyline from the preview map of an activity that holds only these
            // positions.
            var drawn = await AppHost.Run(() => new EvsaTra.Map.ActivityPreviewMap { Activity = new EvsaTra.Common.Persistence.Model.Activity { Positions = track } }
                .MapElements.OfType<Polyline>().Single().Geopath.Select(p => (p.Latitude, p.Longitude)).ToList());

            // The corners sit at indices 0, 15, 30 and 45, since each leg adds 15 points. The
            // drawn path must be exactly these four, so the points along each straight leg are
            // dropped and no corner is cut.
            Assert.Equal(new[] { 0, 15, 30, 45 }.Select(i => (track[i].Lat, track[i].Lon)), drawn);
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
                // Fifteen fixes are indices 0–14. The 10 north steps end at index 12, so the pause
                // falls in the first stop.
                await AppHost.Until(() => fixes >= 15);
                await AppHost.Run(() => { vm.PauseCommand.Execute(null); return true; });
                await AppHost.Until(() => vm.Status == TrackingStatus.Paused);
                // Index 30 lies in the second stop, so the east detour (indices 19–28) has been
                // walked while paused.
                await AppHost.Until(() => fixes >= 31);
                // The distance frozen at the pause is 10 steps ≈ 22.24 m.
                var paused = Distance(vm.LastKeyFigure);
                await AppHost.Run(() => { vm.ResumeCommand.Execute(null); return true; });
                await AppHost.Until(() => vm.Status == TrackingStatus.Running);
                // All 47 points of the walk have been replayed.
                await AppHost.Until(() => fixes == 47);

                Assert.Equal(10 * StepMeters, paused, 1);
                // The 10 steps before the pause plus the 12 after resuming make 22 × 2.2239 ≈
                // 48.93 m; the 10 detour steps of about 1.52 m each are not counted.
                await AppHost.Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 22 * StepMeters) < 0.1);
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
            // The app's own tracking service, which must pick up the interrupted recording.
            var tracking = AppHost.Get<IEvsaTraTrackingService>();
            // the program before the restart, with its own tracking service and GPS, killed after 10 steps
            var gps = new GpxPositionService();
            // A second tracking service with its own GPX position service, sharing the app's
            // sensor service.
            var before = await AppHost.Run(() => new EvsaTraTrackingService(AppHost.Get<ILoggerFactory>(), gps, AppHost.Get<IEvsaTraSensorService>()));
            // Thirteen points: the start point, two repeats and 10 steps north.
            UseGpx(Walk((0, 0, 2), (1, 0, 10)));
            var fixes = 0;
            using (gps.PositionChanges.Subscribe(_ => Interlocked.Increment(ref fixes)))
            {
                await AppHost.Run(async () => { await before.StartActivity(); return true; });
                // Waits for all 13 fixes; the short delay after them gives the last fix time to be
                // handled before the old service is cut off.
                await AppHost.Until(() => fixes == 13);
                await Task.Delay(300);
            }

            await gps.StopListeningAsync();
            // Disposed without StopActivity, so the activity stays unfinished.
            before.Dispose();
            // Walk yields 11 points at n 0..10, and the shift by 10 turns them into 10..20. The
            // first resumed fix repeats the last recorded position, and the rest continue 10 steps
            // north.
            UseGpx(Walk((1, 0, 10)).Select(p => (p.n + 10, p.e)));
            try
            {
                // With a recording left open, a freshly created App must open on the cockpit page.
                var page = await AppHost.Run(() => Phone.CurrentPage(new EvsaTra.App()));
                Assert.IsType<CockpitPage>(page);
                // A new cockpit view model built from the same services, as a restarted app would
                // create it.
                var vm = await AppHost.Run(() => new CockpitViewModel(AppHost.Get<ILoggerFactory>(), AppHost.Get<IBatteryService>(), AppHost.Get<IMapper>()));

                // Running under the same activity id means the old recording was resumed, not
                // replaced.
                await AppHost.Until(() => vm.Status == TrackingStatus.Running && tracking.ActivityId == before.ActivityId);
                // Ten steps before the restart plus 10 after make 20 × 2.2239 ≈ 44.48 m.
                await AppHost.Until(() => Math.Abs(Distance(vm.LastKeyFigure) - 20 * StepMeters) < 0.1);
                await AppHost.Run(async () => { await tracking.StopActivity(); return true; });
                var activity = await AppHost.Run(async () => await (await DataAccess.Instance).GetActivityByIdAsync(before.ActivityId));
                // The stored activity keeps the combined distance, checked to one decimal.
                Assert.Equal(20 * StepMeters, activity.Distance, 1);
            }
            finally
            {
                await AppHost.Run(async () => { await tracking.StopActivity(); return true; });
            }
        }
    }
}
