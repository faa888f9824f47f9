/*
 * Xamarin.Forms page built on the generic MvvmContentPage base with SensorsViewModel, its XAML
 * compiled at build time.
 */
using EvsaTra.ViewModels;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Sensors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SensorsPage : MvvmContentPage<SensorsViewModel>
    {
        public SensorsPage()
        {
            // Loads the page's compiled XAML layout into this instance.
            InitializeComponent();
        }
    }
}
