using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace EvsaTra.Views.FieldTesting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddComponentTestPopup : MvvmPopup<EvsaTra.ViewModels.FieldTesting.ComponentTestAddViewModel, bool>
    {
        public AddComponentTestPopup()
        {
            // InitializeComponent builds the controls declared in the paired XAML, which is
            // compiled at build time; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
