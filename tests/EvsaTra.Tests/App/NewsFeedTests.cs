/*
 * Drives the news feed end to end against a test server. Rides are posted through the app's API
 * client, the feed view model is refreshed and paged, and one item is opened in its web view; the
 * empty-feed case is checked separately. Every view model or UI step runs through AppHost.Run, and
 * commands are polled until IsBusy clears before anything is asserted. Both tests change LoadCount
 * to force paging or an empty page, then set it back to 10 in a finally block.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.ViewModels.Newsfeed;
using EvsaTra.Views.Newsfeed;
using EvsaTra.Views.WebViews;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class NewsFeedTests
    {
        /// <summary>
        /// Builds a two-point ride whose second point is 600 s later, 5000 m along and 50 m higher
        /// (100 to 150 m). The feed test reads these back as 10 minutes and 50 m of ascent.
        /// </summary>
        public static ImportActivityV3Dto Ride(string name, DateTimeOffset start, string equipmentId = null) => new ImportActivityV3Dto
        {
            Activity = new ActivityInfo { Name = name, SportType = 1, Fk_EqId = equipmentId },
            Data = new[] { new ImportActivityItemDto { Timestamp = start.ToUnixTimeSeconds(), Elevation = 100 }, new ImportActivityItemDto { Timestamp = start.ToUnixTimeSeconds() + 600, Distance = 5000, Elevation = 150, Speed = 8 } }
        };

        public static Task<string> PostAsync(ImportActivityV3Dto ride) => AppHost.Run(() => AppHost.Get<IEvsaTraClient>().PushActivityAsync(ride));

        /// <summary>
        /// The command is executed on the app side, then IsBusy is read through AppHost.Run every
        /// 50 ms until the view model is no longer busy.
        /// </summary>
        static async Task RunAsync(NewsfeedViewModel vm, System.Windows.Input.ICommand command)
        {
            await AppHost.Run(() => { command.Execute(null); return true; });
            while (await AppHost.Run(() => vm.IsBusy)) await Task.Delay(50);
        }

        [Fact]
        public async Task FeedShowsNewestFirstLoadsNextPageAndOpensItemSignedIn()
        {
            await AppHost.SignInAsync("feed-pages");
            // Far ahead, so that these come before whatever other tests shared.
            var start = new DateTimeOffset(2090, 1, 1, 8, 0, 0, TimeSpan.Zero);
            // Posting days 1, 3 and 2 in that order means a newest-first feed must reorder them to
            // Ride 3, Ride 2, Ride 1.
            foreach (var day in new[] { 1, 3, 2 }) await PostAsync(Ride("Ride " + day, start.AddDays(day)));
            var vm = await AppHost.Run(() => AppHost.Get<NewsfeedViewModel>());
            // With two items per page, the first refresh holds only Ride 3 and Ride 2, so
            // CanLoadMore must be true. Ride 1 can then arrive only through LoadMoreCommand.
            vm.LoadCount = 2;
            try
            {
                await RunAsync(vm, vm.RefreshCommand);
                Assert.Equal(new[] { "Ride 3", "Ride 2" }, vm.NewsfeedCollection.Select(f => f.Name));
                Assert.True(vm.CanLoadMore);

                await RunAsync(vm, vm.LoadMoreCommand);
                // Only the first three items are compared, since loading more may also bring rides
                // that other tests posted.
                Assert.Equal(new[] { "Ride 3", "Ride 2", "Ride 1" }, vm.NewsfeedCollection.Take(3).Select(f => f.Name));
                var first = vm.NewsfeedCollection[0];
                Assert.Equal((5000d, TimeSpan.FromMinutes(10), 50d, true), (first.DistanceKm, first.Duration, first.PreviewAscElevation, first.ActivityOwner));

                var page = await AppHost.Run(async () =>
                {
                    if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                    vm.TapItem.Execute(first);
                    // The tap navigates the shell, and the current page is polled up to 50 times
                    // at 100 ms. Appearing is then raised by hand, and cookies are awaited for up
                    // to about 10 s.
                    for (var i = 0; i < 50 && Shell.Current.CurrentPage is not ActivityWebViewPage; i++) await Task.Delay(100);
                    var web = (ActivityWebViewPage)Shell.Current.CurrentPage;
                    web.SendAppearing();
                    for (var i = 0; i < 100 && !web.CookiesLoaded; i++) await Task.Delay(100);
                    return web;
                });
                var view = await AppHost.Run(() => ((Grid)page.Content).Children.OfType<WebView>().Single());
                // The HttpClient reuses the web view's cookie container. Fetching its URL
                // therefore checks that the page the view would show, with its session, contains
                // the newest ride.
                using var browser = new HttpClient(new HttpClientHandler { CookieContainer = view.Cookies });
                Assert.Contains("Ride 3", await browser.GetStringAsync(((UrlWebViewSource)view.Source).Url));
            }
            finally
            {
                vm.LoadCount = 10;
            }
        }

        [Fact]
        public async Task EmptyFeedShowsMessageWhoseButtonOpensCockpit()
        {
            await AppHost.SignInAsync("feed-empty");
            var page = await AppHost.Run(() => new NewsFeedPage());
            var vm = page.ViewModel;
            // The Grid's first child is a RefreshView, and its content is the CollectionView that
            // owns the empty view.
            var list = await AppHost.Run(() => (CollectionView)((RefreshView)((Grid)page.Content).Children[0]).Content);
            var empty = (StackLayout)list.EmptyView;
            // Gives the empty view the view model as binding context, so that its bindings, such
            // as the visibility asserted below, are evaluated.
            empty.BindingContext = vm;
            // Other tests share their rides with everyone, so the server is asked for a page of none.
            vm.LoadCount = 0;
            try
            {
                await RunAsync(vm, vm.RefreshCommand);
            }
            finally
            {
                vm.LoadCount = 10;
            }

            Assert.Empty(vm.NewsfeedCollection);
            Assert.True(empty.IsVisible);
            Assert.False(vm.CanLoadMore);
            var location = await AppHost.Run(async () =>
            {
                if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                ((IButtonController)empty.Children.OfType<Button>().Single()).SendClicked();
                // Polls up to 50 times at 100 ms until the shell location mentions the cockpit
                // route.
                for (var i = 0; i < 50 && !Shell.Current.CurrentState.Location.ToString().Contains("cockpit"); i++) await Task.Delay(100);
                return Shell.Current.CurrentState.Location.ToString();
            });
            Assert.Contains("cockpit", location);
        }
    }
}
