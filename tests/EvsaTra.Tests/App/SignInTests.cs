/*
 * Tests logging in, registering, the sign-in prompt after a refused token, and the validation
 * messages, using the app's view models and pages against a test server. Messages shown to the
 * user are captured by Printed, which collects console output while a call runs. They are compared
 * with AppResources strings, so the checks follow the resource text. View model calls run on the
 * app loop through AppHost.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Api.Models.User;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Startup;
using EvsaTra.Views;
using EvsaTra.Views.Startup;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class SignInTests
    {
        /// <summary>What the app prints (snackbars, progress) while the call runs.</summary>
        internal static async Task<string> Printed(Func<Task<bool>> call)
        {
            // Console.Out is swapped for a synchronized writer so that output from any thread is
            // captured. The original writer is restored in finally, even when the call throws.
            var old = Console.Out;
            var text = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(text));
            // The extra AppHost.Run round trip after the call lets output still queued on the app
            // loop reach the writer before it is swapped back.
            try { await call(); await AppHost.Run(() => true); }
            finally { Console.SetOut(old); }
            return text.ToString();
        }

        [Fact]
        public async Task LoginStoresTokenLoadsUserAndOpensShell()
        {
            // Registers the account directly through the API client, so the test starts with an
            // existing user who is not yet signed in.
            await AppHost.Run(() => AppHost.Get<IEvsaTraClient>().RegisterAsync(new UserRegisterDto { UserName = "signin-login", Email = "signin-login@mail.test", Password = "secret1", ConfirmPassword = "secret1" }));
            var vm = await AppHost.Run(() => AppHost.Get<LoginViewModel>());
            var offMainThread = new System.Collections.Concurrent.ConcurrentQueue<string>();
            // Collects the names of properties changed off the app loop's thread. The collection
            // must end up empty.
            vm.PropertyChanged += (_, e) => { if (System.Threading.Thread.CurrentThread != AppHost.Loop.Thread) offMainThread.Enqueue(e.PropertyName); };
            var printed = await Printed(() => AppHost.Run(async () =>
            {
                await vm.OnAppearingAsync(default);
                vm.Login.UserNameOrEmail = "signin-login";
                vm.Login.Password = "wrong";
                await vm.LoginCommand.ExecuteAsync(null);
                return true;
            }));
            // A wrong password must print the login error and leave the view model signed out.
            Assert.Contains(AppResources.LoginError, printed);
            Assert.False(vm.IsLoggedIn);

            await AppHost.Run(async () =>
            {
                vm.Login.Password = "secret1";
                await vm.LoginCommand.ExecuteAsync(null);
                return true;
            });

            Assert.True(vm.IsLoggedIn);
            // A new SecureLoginTokenStore reads back the saved token, whose access token must not
            // be empty.
            Assert.False(string.IsNullOrEmpty((await new SecureLoginTokenStore().GetAsyncOrNull())?.AccessToken));
            Assert.Equal("signin-login", AppHost.Get<IAppStateService>().AppState.UserInfo.UserName);
            Assert.IsType<AppShell>(await AppHost.Run(() => Application.Current.MainPage));
            Assert.Empty(offMainThread);
        }

        [Fact]
        public async Task RegisterCreatesAccountAndSignsIn()
        {
            var vm = await AppHost.Run(() => AppHost.Get<RegisterViewModel>());
            var printed = await Printed(() => AppHost.Run(async () =>
            {
                await vm.OnAppearingAsync(default);
                vm.UserRegister.Email = "signin-reg@mail.test";
                vm.UserRegister.Password = "secret1";
                // The first step needs only email and password. Completing without names makes the
                // details validator refuse with the incomplete-registration message.
                Assert.True(vm.ValidateFirstStep());
                vm.CompleteCommand.Execute(null); // no names yet: the details validator refuses
                return true;
            }));
            Assert.Contains(string.Format(AppResources.CommonInvalidOrIncompleteError, AppResources.Registration), printed);

            var user = await AppHost.Run(async () =>
            {
                vm.UserRegister.FirstName = "Regina";
                vm.UserRegister.LastName = "Register";
                vm.CompleteCommand.Execute(null);
                var state = AppHost.Get<IAppStateService>().AppState;
                // Polls up to 100 times at 100 ms until the app state holds the new user's email.
                for (var i = 0; i < 100 && state.UserInfo?.Email != "signin-reg@mail.test"; i++) await Task.Delay(100);
                return state.UserInfo;
            });

            Assert.Equal(("Regina", "Register"), (user?.FirstName, user?.LastName));
            Assert.IsType<AppShell>(await AppHost.Run(() => Application.Current.MainPage));
        }

        [Fact]
        public async Task RefusedSignInPromptsAndTheWaitingRequestCompletesAfterLogin()
        {
            await AppHost.SignInAsync("signin-prompt");
            var store = AppHost.Get<ILoginTokenStore>();
            await AppHost.Run(async () =>
            {
                var token = await store.GetAsyncOrNull();
                token.AccessToken = "unknown-to-the-server"; // as after a restart of the portal
                await store.SaveAsync(token);
                return true;
            });

            // The request is started but not awaited. The refused token should make the app push a
            // LoginPage modally, and the modal stack is polled for it for up to about 10 s.
            var request = AppHost.Run(() => AppHost.Get<IEvsaTraClient>().GetUserInfoAsync());
            LoginPage prompt = null;
            for (var i = 0; i < 100 && prompt == null; i++, await Task.Delay(100))
                prompt = await AppHost.Run(() => Application.Current.MainPage.Navigation.ModalStack.OfType<LoginPage>().LastOrDefault());
            await AppHost.Run(async () =>
            {
                await prompt.ViewModel.OnAppearingAsync(default);
                (prompt.ViewModel.Login.UserNameOrEmail, prompt.ViewModel.Login.Password) = ("signin-prompt", "secret1");
                // Signing in on the prompt must let the waiting request complete with this user's
                // info within 10 s, and must close the modal.
                await prompt.ViewModel.LoginCommand.ExecuteAsync(null);
                return true;
            });

            Assert.Equal("signin-prompt", (await request.WaitAsync(TimeSpan.FromSeconds(10))).UserName);
            Assert.Empty(await AppHost.Run(() => Application.Current.MainPage.Navigation.ModalStack));
        }

        [Fact]
        public async Task RegisterPageShowsTheEmailError()
        {
            var error = await AppHost.Run(async () =>
            {
                // An email without an @ is entered and the last button on the page is clicked. The
                // first ValidateControl's ErrorLabel must then be visible and name the email
                // field.
                var page = new RegisterPage();
                await page.ViewModel.OnAppearingAsync(default);
                (page.ViewModel.UserRegister.Email, page.ViewModel.UserRegister.Password) = ("dora-at-example", "secret1");
                ((IButtonController)RecordingsTests.Tree(page).OfType<Button>().Last()).SendClicked();
                return RecordingsTests.Tree(page).OfType<ValidateControl>().First().FindByName<Label>("ErrorLabel");
            });

            Assert.True(error.IsVisible);
            Assert.Contains(AppResources.UserEmail, error.Text);
        }

        [Fact]
        public async Task LoginWithoutPasswordShowsIncompleteErrorAndSendsNothing()
        {
            var printed = await Printed(() => AppHost.Run(async () =>
            {
                var vm = AppHost.Get<LoginViewModel>();
                await vm.OnAppearingAsync(default);
                vm.Login.UserNameOrEmail = "signin-empty";
                // Without a password, the incomplete-credentials message must be printed. The
                // missing loading message shows that no request was sent.
                await vm.LoginCommand.ExecuteAsync(null);
                return true;
            }));

            Assert.Contains(string.Format(AppResources.IncompletePluralError, AppResources.Credentials), printed);
            Assert.DoesNotContain(AppResources.LoginLoading, printed);
        }
    }
}
