/*
 * Code-behind of the login page that only loads its compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Startup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
