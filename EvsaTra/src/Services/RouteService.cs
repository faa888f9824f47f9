/*
 * Turns GPX content into a Route and walks the user through importing it, and wraps DataAccess for
 * reading route points, saving and deleting routes. GPX can come from a user-picked file, a file
 * path or an XML string. GpxParser parses it, and Map builds a route with a new GUID id whose
 * segments hold the track's points. An import shows a RouteImportPage and waits for its confirm or
 * cancel callback through a TaskCompletionSource. A one-slot semaphore lets only one import run at
 * a time, and afterwards the page is removed or the shell restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Import.GPX;
using EvsaTra.Import.GPX.V1_1;
using EvsaTra.Resources;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.Views.Routes;
using Xamarin.Forms;

namespace EvsaTra.Services
{
    public class RouteService
    {
        /// <summary>
        /// MessagingCenter message key, sent with the new route id after LoadAndImportRouteAsync
        /// succeeds.
        /// </summary>
        public const string RouteImportedMessage = "RouteImportedMessage";
        private readonly IUserDialogs dialogs;
        private readonly IFilePickerService filePickerService;

        /// <summary>
        /// Lets one import run at a time, so concurrent calls wait instead of replacing each
        /// other's completion source and page.
        /// </summary>
        private readonly SemaphoreSlim importSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Completed by the import page's callbacks; it is replaced for each import and set to null
        /// afterwards, so a late callback does nothing because of the null-conditional calls.
        /// </summary>
        private TaskCompletionSource<bool> importTaskCompletionSource = new TaskCompletionSource<bool>();
        private readonly ILogger logger;

        [Preserve]
        public RouteService([NotNull] IUserDialogs dialogs, [NotNull] IFilePickerService filePickerService, [NotNull] ILoggerFactory loggerFactory, ISnackbarService snackbar)
        {
            if (loggerFactory == null)
                throw new ArgumentNullException(nameof(loggerFactory));

            Snackbar = snackbar;
            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
            this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
            logger = loggerFactory.CreateLogger(GetType());
        }

        public ISnackbarService Snackbar { get; }

        public bool IsPickAvailable => filePickerService.IsAvailable;

        public async Task<IList<RoutePoint>> GetOrderedRoutePointsByRouteId(string routeId)
        {
            return await GetOrderedRoutePoints(routeId);
        }

        public async Task<IList<RoutePoint>> GetOrderedRoutePoints(string routeId)
        {
            var dataAccess = await DataAccess.Instance;
            // The continuation need not resume on the UI thread, because nothing after the await
            // touches views.
            return await dataAccess.GetRoutePoints(routeId).ConfigureAwait(false);
        }

        public async Task SaveRoute(Route route)
        {
            var dataAccess = await DataAccess.Instance;
            await dataAccess.UpsertRoute(route);
        }

        public async Task<bool> ImportRouteAsync([NotNull] Route route, bool showAsModal = true)
        {
            if (route == null)
                throw new ArgumentNullException(nameof(route));

            var ok = false;
            try
            {
                await importSemaphore.WaitAsync();
                // A fresh source is created only after the semaphore is held, so this page's
                // callbacks complete only this import.
                importTaskCompletionSource = new TaskCompletionSource<bool>();
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    // With a Shell as main page, the import page goes on its navigation stack,
                    // either modal or pushed; otherwise it replaces the main page outright.
                    if (Application.Current.MainPage is Shell shell)
                    {
                        // The first callback completes the import with true (confirm), the second
                        // with false (cancel).
                        var importPage = new RouteImportPage(route, false, () => importTaskCompletionSource?.TrySetResult(true),
                            () => importTaskCompletionSource?.TrySetResult(false));
                        if (showAsModal)
                            await shell.Navigation.PushModalAsync(importPage);
                        else
                            await shell.Navigation.PushAsync(importPage);
                    }
                    else
                    {
                        Application.Current.MainPage = new RouteImportPage(route, false, () => importTaskCompletionSource?.TrySetResult(true),
                            () => importTaskCompletionSource?.TrySetResult(false));
                    }
                });
                // Blocks this import until the user answers on the page; the semaphore stays held
                // meanwhile.
                ok = await importTaskCompletionSource.Task;
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    // Removes the import page: popped from the modal stack when shown modally, or
                    // from the navigation stack otherwise; with no Shell stack at all, because the
                    // main page was replaced, a new AppShell becomes the main page.
                    if (Shell.Current?.Navigation?.ModalStack.Any() is true && showAsModal)
                        await Shell.Current.Navigation.PopModalAsync();
                    else if (Shell.Current?.Navigation?.NavigationStack.Count > 0)
                        await Shell.Current.Navigation.PopAsync();
                    else
                        Application.Current.MainPage = new AppShell();
                });
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown; ok stays false unless the page had already
                // answered before the failure.
                logger.LogError(e, "Error importing route");
            }
            finally
            {
                // Cleared before the release, so a callback from a closed page finds no source.
                importTaskCompletionSource = null;
                importSemaphore.Release();
            }

            return ok;
        }

        /// <summary>
        /// Loads a route from GPX xml and imports it.
        /// </summary>
        /// <param name="xml">The GPX content.</param>
        /// <param name="fileName">The fileName used as fallback route name.</param>
        /// <returns>True if the route was imported, false otherwise.</returns>
        public async Task<bool> LoadAndImportRouteAsync(string xml, string fileName)
        {
            Route route = null;
            try
            {
                // Parse exceptions are logged and treated like a GPX without a track: both leave
                // route null and show the load error.
                route = Load(xml, fileName);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error parsing route");
            }

            var ok = false;
            if (route == null)
            {
                Snackbar.ShowError(AppResources.RoutesLoadGpxError);
                return false;
            }

            // Runs the import from the UI thread; ok is set inside the lambda and read only after
            // the awaited call finishes.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                var routeId = route.Id;
                ok = await ImportRouteAsync(route);
                // Only on success does the route become the target route in settings and
                // subscribers receive its id.
                if (ok)
                {
                    AppSettings.TargetRouteId = routeId;
                    MessagingCenter.Instance.Send(this, RouteImportedMessage, routeId);
                }
            });

            return ok;
        }

        public async Task<bool> DeleteRouteAsync(string routeId)
        {
            try
            {
                var dataAccess = await DataAccess.Instance;
                return await dataAccess.DeleteRoute(routeId);
            }
            catch (Exception e)
            {
                // Any error while deleting is logged and turned into false.
                logger.LogError(e, "Error deleting route");
            }

            return false;
        }

        public async Task<bool> PickRoutesAsync(bool showAsModal = true)
        {
            if (!IsPickAvailable)
                return false;

            // Only files with the gpx extension are offered; the picked value is then used as a
            // file path by ImportRoute.
            var result = await filePickerService.PickAsync(AppResources.RoutesPickGpxFiles, new string[] { "gpx" });
            if (result?.IsCanceled == true)
                return false;
            // A failed pick or one without a path also yields false, with no error shown to the
            // user.
            if (result?.IsOk != true || result?.Value == null)
                return false;
            try
            {
                return await ImportRoute(result.Value, showAsModal);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Error importing route");
            }

            return false;
        }

        /// <summary>
        /// Unlike LoadAndImportRouteAsync, it neither sets the target route nor sends
        /// RouteImportedMessage, and it logs parse errors only at debug level.
        /// </summary>
        public async Task<bool> ImportRouteFromString(string xml, string suggestedName)
        {
            Route route = null;
            try
            {
                route = Load(xml, suggestedName);
            }
            catch (Exception e)
            {
                logger.LogDebug(e, "Error parsing route");
            }

            if (route == null)
            {
                Snackbar.ShowError(AppResources.RoutesLoadGpxError);
                return false;
            }

            return await ImportRouteAsync(route);
        }

        public async Task<bool> ImportRoute(string filePath, bool showAsModal = true)
        {
            Route route = null;
            try
            {
                // The bare file name is the fallback route name; for example, "/data/alps.gpx"
                // gives "alps".
                var fileName = Path.GetFileNameWithoutExtension(filePath);
                // Read errors land in the same catch as parse errors, so a missing file also shows
                // the load error.
                var text = await File.ReadAllTextAsync(filePath);
                route = Load(text, fileName);
            }
            catch (Exception e)
            {
                logger.LogDebug(e, "Error parsing route");
            }

            if (route == null)
            {
                Snackbar.ShowError(AppResources.RoutesLoadGpxError);
                return false;
            }

            return await ImportRouteAsync(route, showAsModal);
        }

        private Route Map(string fileName, [NotNull] GpxV1_1 gpxV11)
        {
            if (gpxV11 == null)
                throw new ArgumentNullException(nameof(gpxV11));

            // A GPX without a track maps to null, which callers report as a load error; only the
            // one track in trk is mapped.
            if (gpxV11.trk == null)
                return null;

            DateTimeOffset? timestamp = null;
            // The route timestamp comes from the GPX metadata, and only when its time is flagged
            // as present.
            if (gpxV11.metadata?.timeSpecified == true)
                timestamp = gpxV11?.metadata.time;
            var trk = gpxV11.trk;
            var name = trk.name;
            // A blank track name falls back to the file name; if both are blank, the track name is
            // kept as it is.
            if (string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(fileName))
                name = fileName;
            var description = trk.desc;
            var route = new Route
            {
                Id = Guid.NewGuid().ToString("D"),
                Name = name,
                Description = description,
                Timestamp = timestamp,
                RouteSegments = new List<RouteSegment>()
            };
            var routeSegments = CreateRouteSegments(trk, route);
            foreach (var routeSegment in routeSegments)
                route.RouteSegments.Add(routeSegment);

            // Key figures are computed only after every segment and point is attached.
            RouteUtils.CalculateKeyfigures(route);
            return route;
        }

        private static List<RouteSegment> CreateRouteSegments(trkType trk, Route route)
        {
            var routeSegments = new List<RouteSegment>();
            // A track without segments gives an empty list, and the route keeps no segments.
            if (trk.trkseg != null)
                for (var i = 0; i < trk.trkseg.Length; i++)
                {
                    var trkSeg = trk.trkseg[i];

                    var trackpoints = new List<RoutePoint>();
                    var routeSegment = new RouteSegment
                    {
                        RouteId = route.Id,
                        Route = route,
                        Index = i,
                        RoutePoints = new List<RoutePoint>()
                    };
                    DateTimeOffset? segmentStartTimestamp = null; // use first available timestamp in segment
                    if (trkSeg.trkpt != null)
                    {
                        // Index is the position in the GPX array, so skipped null points leave
                        // gaps; for example, [p0, null, p2] gives indices 0 and 2.
                        for (var index = 0; index < trkSeg.trkpt.Length; index++)
                        {
                            var trkpt = trkSeg.trkpt[index];
                            if (trkpt == null)
                                continue;

                            DateTimeOffset? trackpointTimestamp = null;
                            var newTrackpoint = new RoutePoint { Lat = (double)trkpt.lat, Lng = (double)trkpt.lon, Index = index };
                            if (trkpt.timeSpecified)
                                trackpointTimestamp = trkpt.time;
                            newTrackpoint.Timestamp = trackpointTimestamp;
                            if (trkpt.eleSpecified)
                                newTrackpoint.Elevation = (double)trkpt.ele;

                            if (segmentStartTimestamp == null)
                                segmentStartTimestamp = trackpointTimestamp;

                            trackpoints.Add(newTrackpoint);
                        }

                        // A segment is kept only when its point array exists, even if every point
                        // in it was null; a segment without an array is dropped, but its i is used
                        // up, so segments 0 and 2 remain when segment 1 has none.
                        routeSegments.Add(routeSegment);
                        routeSegment.Timestamp = segmentStartTimestamp;
                        routeSegment.RouteId = route.Id;
                        foreach (var trackpoint in trackpoints)
                        {
                            trackpoint.RouteId = route.Id;
                            // Each point records the route id and the index of its segment in the
                            // GPX array.
                            trackpoint.SegmentIndex = i;
                            routeSegment.RoutePoints.Add(trackpoint);
                        }
                    }
                }

            return routeSegments;
        }

        private Route Load(string xml, string fileName)
        {
            // Parser exceptions propagate to the callers, which log them and show the load error.
            var gpx = GpxParser.ParseGpx(xml);
            return Map(fileName, gpx);
        }
    }
}
