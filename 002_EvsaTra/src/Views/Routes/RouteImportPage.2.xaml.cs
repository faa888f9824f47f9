using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

using EvsaTra.ViewModels.Routes;

using ZiP.App.Mvvm;

namespace EvsaTra.Views.Routes
{
    public partial class RouteImportPage : MvvmContentPage<RouteImportViewModel>
    {
        /// <summary>
        /// Binds the page and its controls to the view model.
        /// </summary>
        void InitializeBindings()
        {
            // The title tracks Route.Name, which the name entry edits two-way, so typing renames
            // the page. String paths are not checked when Route is renamed.
            this.SetBinding(TitleProperty, "Route.Name");

            m_map.SetBinding(RouteMap.PositionsProperty, nameof(RouteImportViewModel.Positions));
            m_map.SetBinding(IsVisibleProperty, nameof(RouteImportViewModel.IsSelection));

            m_entryName.SetBinding(Entry.TextProperty, "Route.Name", BindingMode.TwoWay);
            m_entryName.SetBinding(IsEnabledProperty, nameof(RouteImportViewModel.IsSelection));

            m_entryDescription.SetBinding(Entry.TextProperty, "Route.Description", BindingMode.TwoWay);

            m_entryDuration.SetBinding(Entry.TextProperty, "Route.Duration");
            m_entryDistance.SetBinding(Entry.TextProperty, "Route.Distance");
            m_entryAscend.SetBinding(Entry.TextProperty, "Route.Ascend");
            m_entryDescend.SetBinding(Entry.TextProperty, "Route.Descend");

            m_labelDownload.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.DownloadMap));

            // Select shows only while IsSelection is false and Import only while it is true, so
            // exactly one of them is offered.
            m_labelSelect.SetBinding(IsVisibleProperty, nameof(RouteImportViewModel.IsSelection), converter: new InvertedBoolConverter());
            m_labelSelect.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.SelectCommand));

            m_labelImport.SetBinding(IsVisibleProperty, nameof(RouteImportViewModel.IsSelection));
            m_labelImport.SetBinding(Button.CommandProperty, nameof(RouteImportViewModel.ImportCommand));
        }
    }
}
