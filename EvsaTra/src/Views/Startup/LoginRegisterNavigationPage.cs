/*
 * Wraps the given root page in a Xamarin.Forms navigation stack whose bar text shows white.
 */
using Xamarin.Forms;

namespace EvsaTra.Views.Startup
{
    public class LoginRegisterNavigationPage : NavigationPage
    {
        public LoginRegisterNavigationPage(Page root) : base(root)
        {
            BarTextColor = Color.White;
        }
    }
}
