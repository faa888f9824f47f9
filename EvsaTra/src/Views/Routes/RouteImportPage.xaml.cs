/*
 * Shows a route for import or for selection. The parameterized constructor chains to the
 * parameterless one, which builds the controls and their bindings, and then stores the route, the
 * mode and the callbacks. OnAppearing copies those values into the view model each time the page
 * appears, so the view model sees them only from then on. The bindings drive the map, the route
 * fields and which of the Select and Import buttons is shown.
 */
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Routes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Converters;
using ZiP.App.Mvvm;

namespace EvsaTra.Views.Routes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteImportPage : MvvmContentPage<RouteImportViewModel>
    {
        private readonly Route? route;

        [NotNull]
        private readonly Action importedAction;

        [NotNull]
        private readonly Action cancelledAction;

        private readonly bool isSelection;
        private readonly Func<Task>? selectedAction;

        public RouteImportPage(Route route, bool isSelection = false, Action importedAction = null, Action cancelledAction = null, Func<Task> selectedAction = null) : this()
        {
            this.route = route;

            // Null callbacks become no-ops, so OnImported and OnCancel get a callable delegate
            // when this constructor is used; selectedAction is passed on as is and may be null.
            this.importedAction = importedAction ?? (() => { });
            this.cancelledAction = cancelledAction ?? (() => { });
            this.isSelection = isSelection;
            this.selectedAction = selectedAction;
        }

        public RouteImportPage()
        {
            // Creates the named controls that InitializeBindings binds; swapping these two calls
            // would bind fields that are still null.
            this.InitializeComponent();
            InitializeBindings();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so returning to the page resets IsSelection and the
            // callbacks to the values given at construction and hands the same Route object back.
            ViewModel.Route = route;
            ViewModel.IsSelection = isSelection;

            ViewModel.OnImported = importedAction;
            ViewModel.OnCancel = cancelledAction;
            ViewModel.OnSelection = selectedAction;

        }

        /// <summary>
        /// Binds the page and its controls to the view model.
        /// </summary>
        void InitializeBindings()
        {
            // The title tracks Route.Name, which the name entry edits two-way, so typing renames
            // the page. String paths are not checked when Route is renamed.
            this.SetBinding(TitleProperty, "Route.Name");

            m_map.SetBinding(EvsaTra.Map.GenericPreviewMap.PositionsProperty, nameof(RouteImportViewModel.Positions));

            m_entryName.SetBinding(Entry.TextProperty, "Route.Name", BindingMode.TwoWay);
            // Renaming works only in import mode, because the name entry is disabled while
            // IsSelection is true.
            m_entryName.SetBinding(IsEnabledProperty, nameof(RouteImportViewModel.IsSelection), converter: new InvertedBoolConverter());

            m_entryDescription.SetBinding(Entry.TextProperty, "Route.Description", BindingMode.TwoWay);

            m_entryDuration.SetBinding(Entry.TextProperty, "Route.Duration");
            m_entryDistance.SetBinding(Entry.TextProperty, "Route.Distance");
            m_entryAscend.SetBinding(Entry.TextProperty, "Route.Ascend");
            m_entryDescend.SetBinding(Entry.TextProperty, "Route.Descend");

            m_labelDownload.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.DownloadMap));

            // Select shows only while IsSelection is true and Import only while it is false, so
            // exactly one of them is offered.
            m_labelSelect.SetBinding(IsVisibleProperty, nameof(RouteImportViewModel.IsSelection));
            m_labelSelect.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.SelectCommand));

            m_labelImport.SetBinding(IsVisibleProperty, nameof(RouteImportViewModel.IsSelection), converter: new InvertedBoolConverter());
            m_labelImport.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.ImportCommand));
        }
    }
}
