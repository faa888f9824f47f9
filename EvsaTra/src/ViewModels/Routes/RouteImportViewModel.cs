/*
 * Backs a screen that previews one route, lets the user store it locally or pick it as the target
 * route, and offers an offline map download for the route's area. Setting Route subscribes to the
 * route's own change notifications, refreshes the command states and starts filling Positions,
 * either from segments already held in memory or from RouteService when there are none. The owner
 * supplies callbacks: OnImported runs after each successful upsert, OnSelection after a selection,
 * and OnCancel when the page disappears with no import (outside selection mode) or no selection
 * (in selection mode). Disappearing also clears Route, which detaches the handler from the old
 * route.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Services;
using EvsaTra.Services.Interfaces;
using EvsaTra.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms.Maps;
using ZiP.App.Mvvm.Input;
using static EvsaTra.Resources.AppResources;

namespace EvsaTra.ViewModels.Routes
{
    public class RouteImportViewModel : EvsaTraViewModelBase
    {
        #region Fields

        private Route route;
        private int imported;
        private Position[] positions;
        private bool isSelection;
        private Action onImported;
        private Action onCancel;
        private Func<Task> onSelection;
        private bool didSelectRoute;

        /// <summary>
        /// Re-raises any change inside the current route as a change of Route itself, so bindings
        /// to nested route values refresh.
        /// </summary>
        private void OnRoutePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Route));
        }

        #endregion

        #region Constructors

        [Preserve]
        public RouteImportViewModel(ILoggerFactory loggerFactory)
            : base(loggerFactory)
        {
        }

        /// <summary>
        /// The id is stored as the target route and DidSelectRoute is set before the page is
        /// popped, so the disappearing logic, which checks that flag, does not treat the visit as
        /// cancelled; OnSelection runs only after the pop has completed.
        /// </summary>
        public async Task SelectRoute()
        {
            AppSettings.TargetRouteId = Route.Id;
            DidSelectRoute = true;
            await Xamarin.Forms.Shell.Current.Navigation.PopAsync();
            await OnSelection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Counts successful imports on this page; a value of zero when the page disappears outside
        /// selection mode leads to OnCancel.
        /// </summary>
        public int Imported
        {
            get => imported;
            set
            {
                if (imported == value) return;
                imported = value;
                RaisePropertyChanged();
            }
        }
        public Route Route
        {
            get => route;
            set
            {
                // The subscription moves from the old route to the new one, so only the current
                // route feeds OnRoutePropertyChanged; the command notifications let bound buttons
                // re-check their Route != null conditions.
                if (!Equals(route, value))
                {
                    if (route != null)
                        route.PropertyChanged -= OnRoutePropertyChanged;
                    if (value != null)
                        value.PropertyChanged += OnRoutePropertyChanged;

                    route = value;

                    RaisePropertyChanged(nameof(ImportCommand));
                    RaisePropertyChanged(nameof(SelectCommand));
                    RaisePropertyChanged();
                    // Positions are filled asynchronously, so they can arrive after the Route
                    // notification has gone out.
                    OnRouteChanged(route);
                }
            }
        }

        public Position[] Positions
        {
            get => positions;
            private set
            {
                if (Equals(Positions, value)) return;
                positions = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Flattens all points of all segments in order into map positions, e.g. segments with 3
        /// and 2 points give 5 positions; a null route leaves Positions untouched.
        /// </summary>
        private async void OnRouteChanged(Route route)
        {
            if (route != null)
            {
                if (route.RouteSegments != null && route.RouteSegments.Any())
                {
                    Positions = route.RouteSegments.SelectMany(x => x.RoutePoints).Select(x => new Position(x.Lat, x.Lng)).ToArray();
                }
                else
                {
                    // Without loaded segments the ordered points come from RouteService; a null
                    // result sets Positions to null.
                    var routePoints = await RouteService.GetOrderedRoutePoints(route.Id);
                    var routePositions = routePoints?.Select(x => new Position(x.Lat, x.Lng));
                    Positions = routePositions?.ToArray();
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Import needs only a route, while selection also needs selection mode.
        /// </summary>
        [CommandDependsOn(nameof(Route))]
        public ICommand ImportCommand => CreateAsyncCommand(ImportOrSaveAsync, () => Route != null);
        [CommandDependsOn(nameof(Route), nameof(IsSelection))]
        public ICommand SelectCommand => CreateAsyncCommand(SelectRoute, () => Route != null && IsSelection);

        public ICommand DownloadMap => CreateAsyncCommand(DownloadMapAsync);

        private async Task DownloadMapAsync()
        {
            if (!NetworkStatusService.NotifyIfNoInternetConnectionAvailable()) return;

            // Tapping cancel on the progress dialog cancels this token, which is handed to the
            // tile download.
            var cts = new CancellationTokenSource();
            var progressDialog = Dialogs.Progress(RouteImportViewModel_DownloadMap_Downloading,
                    () => cts.Cancel(), RouteImportViewModel_DownloadMap_Cancel, true);

            progressDialog.Show();
            ITileCache cache = null;
            // Reports are moved to the main thread before touching the dialog; the value is
            // truncated to a whole percent, e.g. 42.7 shows 42.
            var progress = new Progress<double>(x => Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                progressDialog.PercentComplete = (int)x;
            }));

            // The key figures are computed from the route when the start latitude is missing; the
            // download runs only when all four bounding values are then present.
            if (route.Lat == null)
                RouteUtils.CalculateKeyfigures(route);

            if (route.Lat != null && route.Lon != null && route.LatEnd != null && route.LonEnd != null)
                try
                {
                    await TileDownloadUtil.DownloadTilesInArea(GetRequiredService(ref cache), route.Lat.Value,
                        route.Lon.Value, route.LatEnd.Value, route.LonEnd.Value, progress, cts.Token);
                    progressDialog.Hide();
                    Snackbar.ShowSuccess(RouteImportViewModel_DownloadMap_Download_Complete);
                }
                catch (Exception e)
                {
                    // Any exception from the download is logged and reported as a failed download
                    // instead of leaving the command.
                    Logger.LogError(e, "Error downloading tiles");
                    progressDialog.Hide();
                    Snackbar.ShowError(RouteImportViewModel_DownloadMap_Download_failed_);
                }

            progressDialog.Dispose();
            cts.Dispose();
        }

        #endregion
        /// <summary>
        /// Selection mode enables SelectCommand and decides which condition in OnDisappearingAsync
        /// leads to OnCancel.
        /// </summary>
        public bool IsSelection
        {
            get => isSelection;
            set
            {
                if (isSelection == value) return;
                isSelection = value;
                RaisePropertyChanged(nameof(SelectCommand));
                RaisePropertyChanged();
            }
        }
        public Action OnImported
        {
            get => onImported;
            set
            {
                if (Equals(onImported, value)) return;
                onImported = value;
                RaisePropertyChanged();
            }
        }
        public Action OnCancel
        {
            get => onCancel;
            set
            {
                if (Equals(onCancel, value)) return;
                onCancel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ok is set only after the upsert succeeds, so a thrown upsert skips the counter and
        /// OnImported and shows the error snackbar once the dialog is closed; an exception from
        /// OnImported is logged but, with ok already true, shows no error.
        /// </summary>
        private async Task ImportOrSaveAsync()
        {
            var ok = false;
            IProgressDialog dlg = null;

            try
            {
                dlg = Dialogs.Loading(RouteImporting);

                // DataAccess.Instance is itself awaited to obtain the access object before the
                // upsert.
                await (await DataAccess.Instance).UpsertRoute(route);

                ok = true;

                Imported++;
                OnImported();
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error importing route!");
            }
            finally
            {
                dlg?.Hide();
                dlg?.Dispose();
            }

            if (!ok) Snackbar.ShowError(EvsaTra.Resources.AppResources.Routes);
        }
        public Func<Task> OnSelection
        {
            get => onSelection;
            set
            {
                if (Equals(OnSelection, value)) return;
                onSelection = value;
                RaisePropertyChanged();
            }
        }

        public override async Task OnDisappearingAsync(CancellationToken arg)
        {
            await base.OnDisappearingAsync(arg);
            // Outside selection mode the page counts as cancelled when nothing was imported; in
            // selection mode, when no route was selected.
            if (Imported == 0 && !IsSelection)
                OnCancel();
            if (IsSelection && !DidSelectRoute)
                OnCancel();
            // Clearing Route unhooks the change handler from the route that was shown.
            Route = null;
        }

        public bool DidSelectRoute
        {
            get => didSelectRoute;
            set
            {
                if (didSelectRoute == value) return;
                didSelectRoute = value;
                RaisePropertyChanged();
            }
        }
    }
}
