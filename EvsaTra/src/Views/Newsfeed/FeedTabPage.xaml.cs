/*
 * Tabbed newsfeed page with its XAML compiled at build time, typed by its base to
 * NewsfeedViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EvsaTra.ViewModels.Newsfeed;
using EvsaTra.Views.Recordings;

namespace EvsaTra.Views.Newsfeed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedTabPage : MvvmTabbedPage<NewsfeedViewModel>
    {
        public FeedTabPage()
        {
            // Loads the tabs and content declared in the XAML; without this call the page stays
            // empty.
            InitializeComponent();
        }
    }
}
