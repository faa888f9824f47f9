/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutItemView : ContentView
    {
        public FlyoutItemView()
        {
            // Loads the XAML-declared controls; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
