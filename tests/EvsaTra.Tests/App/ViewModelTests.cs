/*
 * Checks that UserProfileViewModel's PreviousPage follows the Shell navigation stack when it is
 * bound to a back button's text override. At the root it must give the localized back text, and
 * after a page is pushed it must give that page's title.
 */
using System.Threading.Tasks;
using EvsaTra.Resources;
using EvsaTra.ViewModels.User;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class ViewModelTests
    {
        [Fact]
        public async Task BackButtonOfANewPageNamesThePageUnderIt()
        {
            await AppHost.SignInAsync("vm-back");
            var texts = await AppHost.Run(async () =>
            {
                // The navigation below needs Shell.Current, so an AppShell is installed when some
                // other page is the main page.
                if (Application.Current.MainPage is not AppShell) Application.Current.MainPage = new AppShell();
                await Shell.Current.GoToAsync("//cockpit");
                // Starting from an empty stack keeps the root case true even if an earlier test
                // left pages pushed.
                await Shell.Current.Navigation.PopToRootAsync();
                var vm = AppHost.Get<UserProfileViewModel>();
                string Built() // the back button of a page being built for the view model, bound as its XAML does
                {
                    var back = new BackButtonBehavior();
                    back.SetBinding(BackButtonBehavior.TextOverrideProperty, nameof(vm.PreviousPage));
                    Shell.SetBackButtonBehavior(new ContentPage { BindingContext = vm }, back);
                    return back.TextOverride;
                }

                var overRoot = Built();
                await Shell.Current.Navigation.PushAsync(new ContentPage { Title = "Records" });
                // The same view model instance is bound again, so PreviousPage must have changed
                // in response to the push alone.
                var overPushed = Built();
                // Popping again leaves the shell at its root for later tests that share the host.
                await Shell.Current.Navigation.PopToRootAsync();
                return (overRoot, overPushed);
            });

            Assert.Equal((AppResources.Navigation_Back, "Records"), texts);
        }
    }
}
