/*
 * A Xamarin.Forms page, its XAML compiled at build time, whose base class is typed to
 * SensorDataViewModel.
 */
using EvsaTra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Sensors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SensorDataPage : MvvmContentPage<SensorDataViewModel>
    {
        public SensorDataPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
