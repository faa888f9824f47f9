/*
 * Dashboard web page that takes its view model from the application's Locator resource and sets a
 * localized title.
 */
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.WebViews;
using Xamarin.Forms;

namespace EvsaTra.Views.WebViews {
    public class DashboardWebViewPage : BaseWebViewPage {
        public DashboardWebViewPage() {
            BindingContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).DashboardWeb;
            Title = AppResources.Dashboard;
        }
    }
}
