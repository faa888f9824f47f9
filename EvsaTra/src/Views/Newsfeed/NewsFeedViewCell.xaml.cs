/*
 * Provides a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Newsfeed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsFeedViewCell : ViewCell
    {
        public NewsFeedViewCell()
        {
            // Builds the views declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
