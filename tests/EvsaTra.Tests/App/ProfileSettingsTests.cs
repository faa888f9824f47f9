/*
 * Checks the profile, tracking settings and feedback view models against a test server, whose
 * Store is read directly to see what actually arrived. Each test drives view model commands inside
 * AppHost.Run, then waits with AppHost.Until for the asynchronous save, refresh or validation to
 * finish.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Models;
using EvsaTra.Server;
using EvsaTra.Services;
using EvsaTra.ViewModels.Settings;
using EvsaTra.ViewModels.User;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class ProfileSettingsTests
    {
        /// <summary>
        /// The Store comes from the server's dependency injection container, so assertions read
        /// server state rather than what the app believes it sent.
        /// </summary>
        static Store Store => AppHost.Server.Services.GetRequiredService<Store>();

        /// <summary>
        /// Single throws unless exactly one stored user has this name, so each test signs in with
        /// its own user name.
        /// </summary>
        static UserInfoDto ServerUser(string name) => Store.Users.Single(u => u.Info.UserName == name).Info;

        [Fact]
        public async Task ProfileSaveIsSentAndReloadedRefusedFieldIsNot()
        {
            Assert.True(await AppHost.SignInAsync("ps-profile"));
            var vm = await AppHost.Run(async () =>
            {
                var m = AppHost.Get<UserProfileViewModel>();
                await m.OnAppearingAsync(default);
                (m.Profile.FirstName, m.Profile.LastName, m.Profile.Weight) = ("Paula", "Prof", 0);
                m.SaveCommand.Execute(null);
                return m;
            });
            await AppHost.Until(() => vm.Profile.GetErrors(nameof(UserProfileModel.Weight)).Cast<string>().Any());
            Assert.Null(ServerUser("ps-profile").FirstName);

            // With a valid weight of 70, the same values are saved again, and the server copy is
            // polled until its weight is 70.
            await AppHost.Run(() => { vm.Profile.Weight = 70; vm.SaveCommand.Execute(null); return true; });
            await AppHost.Until(() => ServerUser("ps-profile").Weight == 70);
            var saved = vm.Profile;
            await AppHost.Run(() => { vm.RefreshCommand.Execute(null); return true; });
            // Refresh replaces the Profile object, so a different reference shows that the reload
            // finished. Its values must then match what the server saved.
            await AppHost.Until(() => vm.Profile != saved);
            Assert.Equal(("Paula", 70), (vm.Profile.FirstName, vm.Profile.Weight));
        }

        [Fact]
        public async Task RefreshWithoutUserInfoEnds()
        {
            Assert.True(await AppHost.SignInAsync("ps-signed-out"));
            try
            {
                var vm = await AppHost.Run(async () =>
                {
                    // Signs out and clears the stored user info, so the refresh has no user to
                    // load for.
                    await AppHost.Get<IAuthService>().LogoutAsync();
                    AppHost.Get<IAppStateService>().SetUserInfo(null);
                    var m = AppHost.Get<UserProfileViewModel>();
                    m.Profile = null; // as on a page that never had a profile
                    m.RefreshCommand.Execute(null);
                    return m;
                });
                await AppHost.Until(() => !vm.IsRefreshing);
                Assert.Null(vm.Profile);
            }
            finally
            {
                // Signs the same user in again even when an assertion failed, leaving the app
                // signed in for later tests.
                Assert.True(await AppHost.SignInAsync("ps-signed-out"));
            }
        }

        [Fact]
        public async Task TrackingSettingIsReadBackByANewPageAndDefaultsRestore()
        {
            var (kept, restored) = await AppHost.Run(() =>
            {
                // A value written through one view model is read back through a second Get.
                // Restoring the defaults must then give 7.5.
                AppHost.Get<SettingsViewModel>().MinimumDistance = 4;
                var again = AppHost.Get<SettingsViewModel>();
                var value = again.MinimumDistance;
                again.RestoreTrackingDefaults.Execute(null);
                return (value, AppHost.Get<SettingsViewModel>().MinimumDistance);
            });
            Assert.Equal((4d, 7.5), (kept, restored));
        }

        static async Task<FeedbackViewModel> FeedbackAsync(string text) => await AppHost.Run(async () =>
        {
            var m = AppHost.Get<FeedbackViewModel>();
            await m.OnAppearingAsync(default);
            // Setting a different value first makes the assignment of text a real change even when
            // text is empty, so validation runs for it.
            m.Feedback.Feedback = "x";
            m.Feedback.Feedback = text;
            return m;
        });

        [Fact]
        public async Task EmptyFeedbackIsRefused()
        {
            var vm = await FeedbackAsync("");
            await AppHost.Until(() => vm.Feedback.HasErrors);
            Assert.Contains("must not be empty", vm.Feedback.GetErrors(nameof(FeedBackModel.Feedback)).Cast<string>().Single());
            Assert.False(await AppHost.Run(() => vm.SendCommand.CanExecute(null)));
        }

        [Fact]
        public async Task FeedbackIsSentToTheServer()
        {
            Assert.True(await AppHost.SignInAsync("ps-feedback"));
            var vm = await FeedbackAsync("ps-feedback: works");
            await AppHost.Until(() => vm.SendCommand.CanExecute(null));
            await AppHost.Run(() => { vm.SendCommand.Execute(null); return true; });
            // The server stores feedback as a pair of user id and text, so this check ties the
            // text to the signed-in user.
            await AppHost.Until(() => Store.Feedback.Contains((ServerUser("ps-feedback").Id, "ps-feedback: works")));
        }
    }
}
