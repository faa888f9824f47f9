/*
 * Tests the recordings list, synchronisation and detail page, using recordings written straight
 * into the local database as if the device had tracked them. Pages are opened through shell routes
 * after signing in and then shown via EvsaTra.Host.Program. Names carry a fresh Guid key, which
 * filters out rows left by other tests. Synchronisation is started without awaiting, because it
 * first raises a dialog that AppHost.AnswerAsync must answer before the command can complete.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.ViewModels.Recordings;
using EvsaTra.Views.Recordings;
using EvsaTra.Views.Recordings.Detail;
using EvsaTra.Views.Shared;
using Xamarin.Forms;
using Xunit;
using ZiP.App.Mvvm.Input.Interfaces;
using SportTypesEnum = EvsaTra.Core.SportTypesEnum;

namespace EvsaTra.Tests.App
{
    public class RecordingsTests
    {
        /// <summary>Stores a finished recording as the tracking service leaves it: 11 fixes 100 m and 1 min apart, 2 m up each.</summary>
        private static Task<string> StoreAsync(string name, DateTimeOffset start) => AppHost.Run(async () =>
        {
            var db = await DataAccess.Instance;
            // The activity totals match the positions below. 1000 m is the last fix's distance,
            // and 20 m of ascent is the climb from 600 to 620 m in 2 m steps.
            var activity = new Activity
            {
                Id = Guid.NewGuid().ToString("D"), Name = name, SportType = SportTypesEnum.run, StartTime = start, FinishTime = start.AddMinutes(10),
                IsCompleted = true, RecorededOnDevice = true, Distance = 1000, Ascend = 20, Descend = 0, AverageSpeed = 6
            };
            await db.AddActivity(activity);
            // i runs from 0 to 10 inclusive, giving 11 fixes. A latitude step of 0.0009 degrees is
            // about 100 m.
            for (var i = 0; i <= 10; i++)
                await db.AddActivityPosition(new ActivityPosition
                {
                    ActivityId = activity.Id, Counter = i, Timestamp = start.AddMinutes(i), Lat = 47 + i * 0.0009, Lon = 11, Elevation = 600 + 2 * i,
                    Speed = 1.67, Heartrate = 120 + i, Distance = 100 * i, AbsoluteDistance = 100 * i, DistanceToPrevious = i > 0 ? 100 : 0
                });
            return activity.Id;
        });

        /// <summary>
        /// Returns every logical descendant depth-first, each element before its own children,
        /// without e itself.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Element> Tree(Element e) =>
            ((IElementController)e).LogicalChildren.SelectMany(c => new[] { c }.Concat(Tree(c)));

        /// <summary>
        /// Makes the shell the main page if it is not already, navigates to the route, then shows
        /// and returns the page the host reports as current.
        /// </summary>
        private static async Task<T> OpenAsync<T>(string route) where T : Page
        {
            Assert.True(await AppHost.SignInAsync("recordings-user"));
            return await AppHost.Run(async () =>
            {
                if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                await Shell.Current.GoToAsync(route);
                var page = (T)EvsaTra.Host.Program.CurrentPage(Application.Current);
                EvsaTra.Host.Program.Show(page, true);
                return page;
            });
        }

        [Fact]
        public async Task ListShowsStoredRecordingsAndTodayFilterKeepsTodaysOnly()
        {
            var key = Guid.NewGuid().ToString("N");
            await StoreAsync("Today " + key, DateTimeOffset.Now);
            await StoreAsync("Older " + key, DateTimeOffset.Now.AddDays(-3));

            var vm = (await OpenAsync<RecordingsListPage>("//recordings")).ViewModel;
            await AppHost.Until(() => vm.Items.Count(x => x.Name.EndsWith(key)) == 2);
            var today = vm.Items.Single(x => x.Name == "Today " + key);
            // Duration is the 10 minutes from StartTime to FinishTime. The start date must be
            // today for the filter step that follows.
            Assert.Equal((SportTypesEnum.run, 1000d, TimeSpan.FromMinutes(10), DateTime.Today), (today.SportType, today.Distance, today.Duration, today.StartDate.Date));

            await AppHost.Run(() => { vm.FilterTodayCommand.Execute(null); return true; });
            Assert.Equal(new[] { "Today " + key }, vm.Items.Where(x => x.Name.EndsWith(key)).Select(x => x.Name));
            await AppHost.Run(() => { vm.FilterAllCommand.Execute(null); return true; });
            Assert.Equal(2, vm.Items.Count(x => x.Name.EndsWith(key)));
        }

        [Fact]
        public async Task SyncPushesLocalRecordingAndPullsTheServersOnes()
        {
            Assert.True(await AppHost.SignInAsync("recordings-sync"));
            var key = Guid.NewGuid().ToString("N");
            var localId = await StoreAsync("Local " + key, DateTimeOffset.Now.AddHours(-3));
            var client = AppHost.Get<IEvsaTraClient>();
            await AppHost.Run(() => client.PushActivityAsync(new ImportActivityV3Dto
            {
                Activity = new ActivityInfo { Name = "Remote " + key, SportType = 2 }, Share = true,
                Data = Enumerable.Range(0, 5).Select(i => new ImportActivityItemDto { Timestamp = DateTimeOffset.Now.AddHours(-1).ToUnixTimeSeconds() + 60 * i, Lat = 47, Lon = 11 + i * 0.001, Distance = 75 * i, Speed = 2 }).ToList()
            }, default));
            var vm = await AppHost.Run(() => AppHost.Get<RecordingsViewModel>());

            // Answers leftover dialogs until none remains, so the next dialog answered is the one
            // the sync raises.
            while (await AppHost.Run(() => EvsaTra.Host.Program.Answer(null))) { }
            var sync = AppHost.Run(async () => { await ((IAsyncCommand)vm.SyncActivitiesCommand).ExecuteAsync(null); return true; });
            // The sync asks for a time range. Its dialog text must offer Last week, which is also
            // the answer given.
            Assert.Contains("Last week", await AppHost.AnswerAsync("Last week"));
            await sync;

            var local = await AppHost.Run(async () => await (await DataAccess.Instance).GetActivityByIdAsync(localId));
            Assert.True(local.IsSync);
            var remote = await AppHost.Run(() => client.GetActivityAsync(local.RemoteId));
            // The server copy of the local recording has all 11 fixes and a distance of 1.0, while
            // the local row keeps 1000 m.
            Assert.Equal(("Local " + key, 11, 1.0), (remote.Name, remote.Points.Count, remote.Distance));
            Assert.Equal((1000d, SportTypesEnum.run), (local.Distance, local.SportType));
            var pulled = vm.Items.Single(x => x.Name == "Remote " + key);
            // The remote ride's last point is 75 × 4 = 300 m along, and sport type 2 arrives as
            // mountainbike.
            Assert.Equal((true, 300d, SportTypesEnum.mountainbike), (pulled.IsSync, pulled.Distance, pulled.SportType));

            // deleted on the phone, it stays deleted after the next synchronise
            await AppHost.Run(() => { vm.DeleteCommand.Execute(vm.Items.Single(x => x.Id == localId)); return true; });
            await AppHost.Until(() => !vm.Items.Any(x => x.Id == localId));
            // After the local delete, a second sync runs. Only the remote ride with this key may
            // then be listed, so the deleted recording is not pulled back.
            var resync = AppHost.Run(async () => { await ((IAsyncCommand)vm.SyncActivitiesCommand).ExecuteAsync(null); return true; });
            await AppHost.AnswerAsync("Last week");
            await resync;
            Assert.Equal(new[] { "Remote " + key }, vm.Items.Where(x => x.Name.EndsWith(key)).Select(x => x.Name));
        }

        [Fact]
        public async Task PullToRefreshBeforeTheRecordingIsLoadedEndsTheSpinner()
        {
            // The detail view model is refreshed without any recording to load, and its refreshing
            // flag must still clear.
            var vm = await AppHost.Run(() => AppHost.Get<RecordingsDetailViewModel>());
            await AppHost.Run(() => { vm.RefreshCommand.Execute(null); return true; });

            await AppHost.Until(() => !vm.IsRefreshing);
        }

        [Fact]
        public async Task DetailShowsKeyFiguresTrackAndElevationOfStoredRecording()
        {
            var id = await StoreAsync("Detail " + Guid.NewGuid().ToString("N"), DateTimeOffset.Now.AddDays(-1));

            var page = await OpenAsync<RecordingDetailPage>($"//recordings/details?activityId={id}");
            var vm = page.ViewModel;
            await AppHost.Until(() => vm.Keyfigures != null);

            // The distance, total time and ascent key figures must equal the stored 1000 m, 10
            // minutes and 20 m.
            Assert.Equal(new object[] { 1000d, TimeSpan.FromMinutes(10), 20d },
                new Keyfigure[] { Keyfigures.Distance, Keyfigures.TimeTotal, Keyfigures.Ascend }.Select(k => vm.Keyfigures.Single(x => x.Keyfigure == k).Value));
            // The first label of the first key figure view must show the distance formatted as
            // 1.000 km.
            Assert.Equal("1.000 km", await AppHost.Run(() => Tree(page.Children[0]).OfType<KeyfigureView>().Select(v => Tree(v).OfType<Label>().First().Text).First()));
            Assert.Equal(11, vm.ElevationData.Entries.Count());
            // There must be one elevation entry per stored fix, 11 in all, ranging from 600 to 620
            // m.
            Assert.Equal((600f, 620f), (vm.ElevationData.MinValue, vm.ElevationData.MaxValue));
            // The visible preview map must draw exactly one polyline, with a non-empty path for
            // the track.
            Assert.NotEmpty(await AppHost.Run(() => Tree(page.Children[0]).OfType<EvsaTra.Map.ActivityPreviewMap>().Single(m => m.IsVisible).MapElements.OfType<Xamarin.Forms.Maps.Polyline>().Single().Geopath));
        }
    }
}
