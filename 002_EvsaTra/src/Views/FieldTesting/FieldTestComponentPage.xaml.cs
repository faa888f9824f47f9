using EvsaTra.ViewModels.FieldTesting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.FieldTesting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FieldTestComponentPage : ContentPage
    {
        public FieldTestComponentPage(ComponentTestGroupingViewModel vm)
        {
            InitializeComponent();

            BindingContext = vm;
        }

        public ComponentTestGroupingViewModel ViewModel => BindingContext as ComponentTestGroupingViewModel;
    }
}
