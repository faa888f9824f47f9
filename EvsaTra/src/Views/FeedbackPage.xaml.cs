/*
 * Code-behind for a XAML feedback page whose base class is parameterized with FeedbackViewModel.
 */
using EvsaTra.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views  
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : MvvmContentPage<FeedbackViewModel>
    {
        public FeedbackPage()
        {
            // Builds the controls declared in the page's XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
