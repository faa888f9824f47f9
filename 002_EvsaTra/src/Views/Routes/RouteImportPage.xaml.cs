using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using EvsaTra.Localization;
using EvsaTra.Utils.Mvvm;
using EvsaTra.ViewModels.Routes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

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

            this.importedAction = importedAction ?? (() => { });
            this.cancelledAction = cancelledAction ?? (() => { });
            this.isSelection = isSelection;
            this.selectedAction = selectedAction;
        }

        public RouteImportPage()
        {
            this.InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.Route = route;
            ViewModel.IsSelection = isSelection;

            ViewModel.OnImported = importedAction;
            ViewModel.OnCancel = cancelledAction;
            ViewModel.OnSelection = selectedAction;

        }
    }
}
