/*
 * Switches the app to the login and registration flow on the main thread: the login view model is
 * set to non-modal, the shell stack is cleared and the main page is replaced.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using EvsaTra.Config;
using EvsaTra.ViewModels.Startup;
using EvsaTra.Views.Startup;

namespace EvsaTra.ViewModels.Settings
{
    public static class ShellExtensions
    {
        public static async Task NavigateToLoginRegisterAsync(this Shell shell) =>
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                DependencyConfig.Instance.GetInstance<LoginViewModel>().IsModalPrompt = false;
                await shell.Navigation.PopToRootAsync();
                Application.Current.MainPage = new LoginRegisterNavigationPage(new SelectionPage());
            });
    }
}
