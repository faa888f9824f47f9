/*
 * A page compiled from XAML at build time, with FieldTestCreateViewModel as its base class's type
 * argument.
 */
using EvsaTra.ViewModels.FieldTesting;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.FieldTesting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FieldTestCreatePage : MvvmContentPage<FieldTestCreateViewModel>
    {
        public FieldTestCreatePage()
        {
            // Builds the XAML-declared elements; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
