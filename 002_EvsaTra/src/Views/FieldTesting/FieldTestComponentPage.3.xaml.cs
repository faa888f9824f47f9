namespace EvsaTra.Views.FieldTesting;

using EvsaTra.Api;
using EvsaTra.ViewModels.FieldTesting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FieldTestComponentPage : ContentPage
{
    public FieldTestComponentPage()
    {
        InitializeComponent();
    }
}
