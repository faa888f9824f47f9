/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Sensors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SensorsViewCell : ContentView
    {
        public SensorsViewCell()
        {
            // Builds the view's controls from the XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
