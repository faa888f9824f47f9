/*
 * Covers importing a GPX route through the routes view model, and deleting a route together with
 * its points. The file picker is steered by the EVSATRA_PICK environment variable, and the delete
 * confirmation is answered through AppHost. The local Until helper evaluates its condition on the
 * app side and polls for up to about 10 s before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Services;
using EvsaTra.ViewModels.Routes;
using EvsaTra.Views.Routes;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class RoutesTests
    {
        /// <summary>
        /// Polls the condition through AppHost.Run up to 100 times at 100 ms, then asserts it once
        /// more, so a timeout fails the test.
        /// </summary>
        private static async Task Until(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 100 && !await AppHost.Run(condition); i++) await Task.Delay(100);
            Assert.True(await AppHost.Run(condition));
        }

        [Fact]
        public async Task AddImportsPickedGpxWithItsPointsAndDistance()
        {
            var name = "Hill " + Guid.NewGuid().ToString("N");
            var file = Path.Combine(AppHost.Home, "hill.gpx");
            // The track has three points. The first leg runs about 1 km north, from 47.0 to
            // 47.009. The second runs about 0.99 km east, 0.013 degrees of longitude at that
            // latitude, giving 1980 to 1993 m in total. Elevations of 600, 650 and 630 m give 50 m
            // of ascent, since the 20 m drop is not counted.
            File.WriteAllText(file, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><name>" + name + "</name><trkseg>" +
                "<trkpt lat=\"47.0\" lon=\"11.0\"><ele>600</ele></trkpt><trkpt lat=\"47.009\" lon=\"11.0\"><ele>650</ele></trkpt>" +
                "<trkpt lat=\"47.009\" lon=\"11.013\"><ele>630</ele></trkpt></trkseg></trk></gpx>");
            Environment.SetEnvironmentVariable("EVSATRA_PICK", file);
            try
            {
                var vm = await AppHost.Run(() => AppHost.Get<RoutesViewModel>());
                await AppHost.Run(() => { vm.AddCommand.Execute(null); return true; });
                // Waits until the import page is current and has parsed the route with this name.
                // Showing the page lets the Import tap below find its button.
                await Until(() =>
                {
                    if (EvsaTra.Host.Program.CurrentPage(Application.Current) is not RouteImportPage page) return Task.FromResult(false);
                    EvsaTra.Host.Program.Show(page, true);
                    return Task.FromResult(page.ViewModel.Route?.Name == name);
                });
                await AppHost.Run(() => { EvsaTra.Host.Program.Execute("tap Import"); return true; });
                await Until(() => Task.FromResult(vm.Routes.Any(r => r.Route.Name == name)));

                var imported = vm.Routes.Single(r => r.Route.Name == name);
                Assert.Equal(3, imported.Positions.Length);
                Assert.InRange(imported.Route.Distance, 1980, 1993);
                Assert.Equal(50, imported.Route.Ascend);
            }
            finally
            {
                // Cleared in finally, so later picks do not receive this file.
                Environment.SetEnvironmentVariable("EVSATRA_PICK", null);
            }
        }

        [Fact]
        public async Task DeleteAsksAndRemovesTheRoute()
        {
            var id = Guid.NewGuid().ToString("D");
            var route = new Route
            {
                Id = id, Name = "Gone " + id,
                RouteSegments = new List<RouteSegment> { new RouteSegment { RouteId = id, RoutePoints = new List<RoutePoint> { new RoutePoint { RouteId = id, Lat = 47, Lng = 11 } } } }
            };
            var service = AppHost.Get<RouteService>();
            await AppHost.Run(async () => { await service.SaveRoute(route); return true; });
            var vm = await AppHost.Run(() => AppHost.Get<RoutesViewModel>());
            // A route counts as stored only while both its route row and its ordered points exist.
            Func<Task<bool>> stored = async () => (await (await DataAccess.Instance).GetRoutes()).Any(r => r.Id == id) && (await service.GetOrderedRoutePoints(id)).Any();

            while (await AppHost.Run(() => EvsaTra.Host.Program.Answer(null))) { } // dialogs other tests left open
            await AppHost.Run(() => { vm.DeleteRoute.Execute(route); return true; });
            // The confirmation must ask "Delete route?". Cancelling leaves the route and its
            // points, which is checked after a short pause.
            Assert.Contains("Delete route?", await AppHost.AnswerAsync("Cancel"));
            await Task.Delay(300);
            Assert.True(await AppHost.Run(stored));

            await AppHost.Run(() => { vm.DeleteRoute.Execute(route); return true; });
            // Answered with null instead of Cancel, after which both the route and its points must
            // disappear.
            await AppHost.AnswerAsync(null);
            await Until(async () => !(await (await DataAccess.Instance).GetRoutes()).Any(r => r.Id == id) && !(await service.GetOrderedRoutePoints(id)).Any());
        }
    }
}
