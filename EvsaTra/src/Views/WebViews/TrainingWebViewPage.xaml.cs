/*
 * Training web page whose view model comes from the application's Locator resource; it sets no
 * title.
 */
using EvsaTra.Services;
using Xamarin.Forms;

namespace EvsaTra.Views.WebViews {
    public class TrainingWebViewPage : BaseWebViewPage {
        public TrainingWebViewPage() {
            BindingContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).TrainingWeb;
        }
    }
}
