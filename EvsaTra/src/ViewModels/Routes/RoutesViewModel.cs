/*
 * Lists stored routes with map previews and lets the user add, delete and select a target route.
 * Refreshing reads all routes from the data layer, loads each route's ordered points as map
 * positions, and replaces the Routes collection in one step while IsBusy is set. Selecting a route
 * pushes an import page with callbacks that write or clear AppSettings.TargetRouteId and then
 * broadcast the change through MessagingCenter. Each appearance clears the list before reloading
 * it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Base;
using EvsaTra.Views.Routes;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.ViewModels.Routes
{
    /// <summary>
    /// View model to handle load/preview/edit session routes
    /// </summary>
    public class RoutesViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// Message key sent with the new target route id as its argument, which is null after a
        /// selection is removed.
        /// </summary>
        public const string SelectedRouteChangedMessage = "SelectedRouteChangedMessage";

        private readonly RouteService routeService;

        public ObservableCollection<RoutePreviewWrapper> Routes { get; } = new ObservableCollection<RoutePreviewWrapper>();

        [Preserve]
        public RoutesViewModel([NotNull] RouteService routeService, ILoggerFactory loggerFactory)
            : base(loggerFactory)
        {
            this.routeService = routeService ?? throw new ArgumentNullException(nameof(routeService));
        }

        private bool isSelection;

        /// <summary>
        /// True if this view is used for route selection
        /// </summary>
        public bool IsSelection
        {
            get => isSelection;
            set
            {
                if (isSelection == value)
                    return;
                isSelection = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The can-execute check returns false while IsBusy is set, so a refresh cannot start
        /// during another refresh or an add.
        /// </summary>
        [CommandDependsOn(nameof(IsBusy))]
        public ICommand RefreshCommand => CreateAsyncCommand(OnRefreshAsync, () => !IsBusy);

        /// <summary>
        /// Computed from IsBusy and Routes, but it is only raised explicitly at the end of a
        /// refresh, so bindings update then.
        /// </summary>
        public bool ShowEmptyMessage => !IsBusy && Routes.Any() == false;

        public ICommand AddCommand => CreateAsyncCommand(OnAddAsync);

        public ICommand SelectRouteCommand => CreateCommand<RoutePreviewWrapper>(OnSelectRoute);

        public ICommand DeleteRoute => CreateAsyncCommand<Route>(OnDeleteRoute);

        private object selectedItem;

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                    return;
                selectedItem = value;
                RaisePropertyChanged();
            }
        }

        private async Task OnDeleteRoute(Route route)
        {
            if (route == null)
                return;

            // Nothing is deleted unless the user confirms the dialog.
            if (await Dialogs.ConfirmAsync("Delete route?") == false)
                return;

            // The list is reloaded only when the delete reports success; a failure leaves the
            // current list and shows an error.
            if (await RouteService.DeleteRouteAsync(route.Id))
            {
                await OnRefreshAsync();

                Snackbar.ShowSuccess("Route successfully deleted!");
            }
            else
            {
                Snackbar.ShowError("Failed to delete route!");
            }
        }

        public override async Task OnDisappearingAsync(CancellationToken arg)
        {
            await base.OnDisappearingAsync(arg);
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            // Clearing before loading means a stale list is not shown while the refresh runs.
            Routes.Clear();

            await base.OnAppearingAsync(arg);

            await OnRefreshAsync();
        }

        private async void OnSelectRoute(RoutePreviewWrapper preview)
        {
            var route = preview.Route;

            // The page receives the selection mode plus callbacks for removing the selection and
            // for confirming this route; the confirm callback captures this route.
            var page = new RouteImportPage(route,
                IsSelection,
                null,
                OnRemoveSelection,
                () => OnConfirmSelectionAsync(route));

            await Shell.Current.Navigation.PushAsync(page);
        }

        private void OnRemoveSelection()
        {
            // Clearing the id and sending the message keeps listeners in step with the setting.
            AppSettings.TargetRouteId = null;
            SendSelectedRouteChangedMessage();
        }

        private async Task OnConfirmSelectionAsync(Route route)
        {
            AppSettings.TargetRouteId = route.Id;
            SendSelectedRouteChangedMessage();

            // Pops back when there is a page to return to; otherwise navigates to the absolute
            // cockpit route.
            if (Shell.Current.Navigation.NavigationStack.Count > 1)
                await Shell.Current.Navigation.PopAsync();
            else
                await Shell.Current.GoToAsync("//cockpit");
        }

        private void SendSelectedRouteChangedMessage()
        {
            MessagingCenter.Send(this, SelectedRouteChangedMessage, AppSettings.TargetRouteId);
        }

        private async Task OnAddAsync()
        {
            try
            {
                IsBusy = true;

                // If the service cannot pick files, only an info message about adding routes by
                // sharing is shown.
                if (routeService.IsPickAvailable)
                {
                    var ok = await routeService.PickRoutesAsync();
                    if (ok)
                    {
                        await OnRefreshAsync();
                    }
                    else
                    {
                        Snackbar.ShowError("Error importing route!");
                    }

                    // Returning here skips the sharing hint, and the finally block still resets
                    // IsBusy.
                    return;
                }

                Snackbar.ShowInfo(AppResources.RoutesAddUsingShareInfo);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task OnRefreshAsync()
        {
            try
            {
                IsBusy = true;

                // DataAccess.Instance is awaited first to get the data access object, then its
                // route query is awaited.
                var routes = await (await DataAccess.Instance).GetRoutes();
                var wrappers = new System.Collections.Generic.List<RoutePreviewWrapper>();

                foreach (var route in routes)
                {
                    // Null entries are skipped, so they produce no preview.
                    if (route == null)
                        continue;

                    var routePoints = await routeService.GetOrderedRoutePointsByRouteId(route.Id);
                    // If no points come back, positions stays null and the wrapper gets a null
                    // position array.
                    var positions = routePoints?.Select(x => new Position(x.Lat, x.Lng)).ToArray();

                    var wrapper = new RoutePreviewWrapper(route, positions);
                    wrappers.Add(wrapper);
                }

                // Filled at once, so refreshes that overlap (appearing after an import) don't add twice.
                Routes.Clear();
                wrappers.ForEach(Routes.Add);
            }
            catch (Exception e)
            {
                // Load errors are only logged; Routes keeps whatever it held before, since it is
                // cleared only after every route has loaded.
                Logger.LogError(e, "Error loading routes");
            }
            finally
            {
                IsBusy = false;
                // Raised after IsBusy is cleared, so the empty message sees the final busy state
                // and the refreshed list.
                RaisePropertyChanged(nameof(ShowEmptyMessage));
            }
        }
    }
}
