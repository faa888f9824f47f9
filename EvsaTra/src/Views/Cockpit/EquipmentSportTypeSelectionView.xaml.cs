/*
 * Code-behind for a Xamarin.Forms view with compiled XAML, whose generic base is given its view
 * model type.
 */
using EvsaTra.ViewModels.Cockpit;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Cockpit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EquipmentSportTypeSelectionView : MvvmContentView<EquipmentSportTypeSelectionViewModel>
    {
        public EquipmentSportTypeSelectionView()
        {
            // Loads the compiled XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
