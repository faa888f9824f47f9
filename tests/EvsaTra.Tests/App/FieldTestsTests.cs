/*
 * Exercises field testing in the app against the test server. It covers creating a test and adding
 * a component test through their pages, rating goals, adding pros, cons, notes and media, joining
 * by the short id in a QR link, and refusing an empty create. Each test signs in as "tester" first
 * and gives its field test a random suffix, so it can find its own record on the shared server.
 * ServerTest yields null for a test the signed-in user cannot see, which serves both for polling
 * and for checking membership.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.Views.FieldTesting;
using Xamarin.CommunityToolkit.Extensions;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    /// <summary>The test host's server gives the field-tester role to "tester" only.</summary>
    public class FieldTestsTests
    {
        private static async Task SignInAsTester()
        {
            Assert.True(await AppHost.SignInAsync("tester"));
            // The || short-circuits, so a new AppShell is assigned only when the main page is
            // something else; the != null turns the assignment into the bool that Run returns.
            await AppHost.Run(() => Application.Current.MainPage is AppShell || (Application.Current.MainPage = new AppShell()) != null);
            // Loops until Answer reports that no dialog was pending.
            while (await AppHost.Run(() => EvsaTra.Host.Program.Answer(null))) { } // dialogs other tests left open
        }

        private static Task<FieldTestDto> ServerTest(string name) => AppHost.Run(async () =>
        {
            var client = AppHost.Get<IEvsaTraClient>();
            // Looks up the name in the signed-in user's list, then loads the full record with its
            // component tests.
            var found = (await client.GetFieldTestListAsync()).FirstOrDefault(f => f.Name == name);
            return found == null ? null : await client.GetFieldTestAsync(found.Id);
        });

        [Fact]
        public async Task CreateMakesFieldTestAndAddComponentMakesComponentTest()
        {
            await SignInAsTester();
            var name = "FT " + Guid.NewGuid().ToString("N")[..8];
            try
            {
                var create = await AppHost.Run(async () =>
                {
                    var page = new FieldTestCreatePage();
                    await Shell.Current.Navigation.PushAsync(page);
                    EvsaTra.Host.Program.Show(page, true);
                    return page.ViewModel;
                });
                // Manufacturer is filled in by loading after the page appears; setting its Value
                // earlier would dereference null.
                await AppHost.Until(() => create.Manufacturer != null);
                await AppHost.Run(() =>
                {
                    (create.Model.TestName, create.Model.ModelName, create.Manufacturer.Value) = (name, "Trail 1", "Acme");
                    create.CreateNewCommand.Execute(null);
                    return true;
                });
                // Creation runs in the background, so this polls the server up to 50 × 100 ms for
                // the new test.
                for (var i = 0; i < 50 && await ServerTest(name) == null; i++) await Task.Delay(100);
                Assert.Equal(("Acme", "Trail 1"), ((await ServerTest(name)).Manufacturer, (await ServerTest(name)).Model));

                var list = await AppHost.Run(() => AppHost.Get<FieldTestSelectionViewModel>());
                // IsSelection is turned off before refreshing. FieldTests holds groups, hence the
                // SelectMany calls below.
                await AppHost.Run(() => { list.IsSelection = false; list.RefreshCommand.Execute(null); return true; });
                await AppHost.Until(() => list.FieldTests.SelectMany(g => g).Any(x => x.Name == name));
                await AppHost.Run(() => { list.OpenDetails.Execute(list.FieldTests.SelectMany(g => g).First(x => x.Name == name)); return true; });
                // Waits until the details page of this test is the current page.
                await AppHost.Until(() => EvsaTra.Host.Program.CurrentPage(Application.Current) is FieldTestPage p && p.ViewModel.FieldTest.Name == name);
                var testPage = await AppHost.Run(() => (FieldTestPage)EvsaTra.Host.Program.CurrentPage(Application.Current));
                // The test page is shown before AddComponentCommand runs, so the popup opens from
                // a displayed page.
                await AppHost.Run(() => { EvsaTra.Host.Program.Show(testPage, true); testPage.ViewModel.AddComponentCommand.Execute(null); return true; });
                // NavigationExtensions.Shown records popups. The newest popup's parent must be the
                // add-component popup with its manufacturers loaded.
                await AppHost.Until(() => NavigationExtensions.Shown.LastOrDefault()?.Parent is AddComponentTestPopup { ViewModel.Manufacturer: not null });
                var add = await AppHost.Run(() => ((AddComponentTestPopup)NavigationExtensions.Shown.Last().Parent).ViewModel);
                await AppHost.Run(() =>
                {
                    (add.Model.ComponentType, add.Model.ModelName, add.Manufacturer.Value) = ("Frame", "Frame 1", "Acme");
                    add.CreateNewCommand.Execute(null);
                    return true;
                });

                // Both the view model's grouping and a child page titled Frame must exist before
                // the server is checked.
                await AppHost.Until(() => testPage.ViewModel.Groupings.Any(g => g.ComponentType.Name == "Frame") && testPage.Children.Any(c => c.Title == "Frame"));
                var types = await AppHost.Run(() => AppHost.Get<IEvsaTraClient>().GetComponentsListAsync());
                // Component type and attribute ids come from the server's component list, because
                // the field test refers to them by id.
                var frame = types.Single(t => t.Name == "Frame").Id;
                // The added frame test must not be a default one.
                Assert.Contains((await ServerTest(name)).ComponentTests, c => c.ComponentTypeId == frame && !c.IsDefault);
                var model = types.Single(t => t.Name == "Frame").Attributes.Single(a => a.ShortName == "Model").Id;
                // The model name is stored as the technical value under the Model attribute's id.
                Assert.Equal("Frame 1", (await ServerTest(name)).ComponentTests.Single(c => c.ComponentTypeId == frame).Technical.Single(v => v.Key == model).Value?.ToString());
                Assert.Equal("1. Acme - Frame 1", await AppHost.Run(() => testPage.ViewModel.ComponentTests.Single(c => c.ComponentType.Name == "Frame").DisplayName));
            }
            finally
            {
                // Clears the popup record and pops back to the root, so the next test's waits on
                // Shown and on the current page start clean.
                await AppHost.Run(async () => { NavigationExtensions.Shown.Clear(); await Shell.Current.Navigation.PopToRootAsync(); return true; });
            }
        }

        [Fact]
        public async Task RatedGoalAndAddedProAreSaved()
        {
            await SignInAsTester();
            var name = "FT " + Guid.NewGuid().ToString("N")[..8];
            var vm = await AppHost.Run(async () =>
            {
                var id = await AppHost.Get<IEvsaTraClient>().CreateFieldTest(new FieldTestCreateDto { Name = name, Manufacturer = "Acme", Model = "Trail 2", ModelYear = 2024 });
                var details = await AppHost.Get<FieldTestService>().LoadFieldTestWithDetailsAsync(id.Value);
                var testing = AppHost.Get<FieldTestingViewModel>();
                // A new test has exactly one component test, which Single takes as the overview.
                testing.Init(details.FieldTest, details.ComponentTypes);
                return testing;
            });
            var overview = vm.ComponentTests.Single();

            await AppHost.Run(() => { overview.AddTestCaseCommand.Execute(null); return true; });
            // Adding a test case opens a choice dialog; answering "Overall impression" picks that
            // goal, and the dialog text must list it.
            Assert.Contains("Overall impression", await AppHost.AnswerAsync("Overall impression"));
            await AppHost.Until(() => overview.Goals.Count == 1);
            // Rating 4 reaches the server as the goal value "4".
            await AppHost.Run(() => overview.Goals[0].Rating = 4);
            await AppHost.Run(() => { overview.AddProCommand.Execute(null); return true; });
            // The pro is entered in two dialogs: the header first, then the text.
            await AppHost.AnswerAsync("Light");
            await AppHost.AnswerAsync("Very light");
            await AppHost.Until(() => overview.Pros.Count == 1);
            await AppHost.Run(() => { vm.Save.Execute(null); return true; });
            // A goal gets a non-empty id only once it is saved, which marks the save as done.
            await AppHost.Until(() => overview.Goals[0].Id != Guid.Empty);

            var saved = (await ServerTest(name)).ComponentTests.Single(c => c.Id == overview.ComponentTest.Id);
            Assert.Equal("4", saved.Goals.Single().Value?.ToString());
            Assert.Equal(("Light", "Very light"), (saved.Pros.Single().Header, saved.Pros.Single().Text));
        }

        [Fact]
        public async Task ComponentTestWithoutListsTakesProConNoteAndMedia()
        {
            await SignInAsTester();
            var name = "FT " + Guid.NewGuid().ToString("N")[..8];
            var pictures = Path.Combine(AppHost.Home, "ft-pictures-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pictures);
            using (var bitmap = new SKBitmap(40, 30)) File.WriteAllBytes(Path.Combine(pictures, "p.jpg"), bitmap.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            // The picture to attach is taken from this folder; the variable is cleared in finally.
            Environment.SetEnvironmentVariable("EVSATRA_PICTURES", pictures);
            try
            {
                var overview = await AppHost.Run(async () =>
                {
                    var id = await AppHost.Get<IEvsaTraClient>().CreateFieldTest(new FieldTestCreateDto { Name = name, Manufacturer = "Acme", Model = "Trail 4", ModelYear = 2024 });
                    var details = await AppHost.Get<FieldTestService>().LoadFieldTestWithDetailsAsync(id.Value);
                    foreach (var c in details.FieldTest.ComponentTests) (c.Pros, c.Cons, c.Comments, c.Media) = (null, null, null, null); // as a portal may answer
                    var testing = AppHost.Get<FieldTestingViewModel>();
                    testing.Init(details.FieldTest, details.ComponentTypes);
                    // Lists and media start as null here, so each add below must create its list.
                    return testing.ComponentTests.Single();
                });

                await AppHost.Run(() => { overview.AddProCommand.Execute(null); return true; });
                await AppHost.AnswerAsync("Light");
                await AppHost.AnswerAsync("Very light");
                // A con takes a header and a text like a pro; a note takes one text.
                await AppHost.Run(() => { overview.AddConCommand.Execute(null); return true; });
                await AppHost.AnswerAsync("Loud");
                await AppHost.AnswerAsync("Rattles");
                await AppHost.Run(() => { overview.AddNoteCommand.Execute(null); return true; });
                await AppHost.AnswerAsync("Dry trail");
                // Waits until each list holds exactly one entry before adding media.
                await AppHost.Until(() => overview.Pros.Count == 1 && overview.Cons.Count == 1 && overview.Comments.Count == 1);
                await AppHost.Run(() => { overview.AddMediaCommand.Execute(null); return true; });
                // Picks the gallery option of the media menu, which takes the single JPEG from
                // EVSATRA_PICTURES.
                await AppHost.AnswerAsync(AppResources.MediaPick);
                await AppHost.Until(() => overview.Media.Count == 1);

                var dto = overview.ComponentTest;
                // The DTO is read on the main loop, because the additions must land in the
                // component test itself, not only in the view model's lists.
                Assert.Equal(("Light", "Loud", "Dry trail", 1), await AppHost.Run(() =>
                    (dto.Pros?.Single().Header, dto.Cons?.Single().Header, dto.Comments?.Single().Text, dto.Media?.Count ?? 0)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVSATRA_PICTURES", null);
            }
        }

        [Fact]
        public async Task ShortIdJoinsFieldTest()
        {
            await SignInAsTester();
            var name = "FT " + Guid.NewGuid().ToString("N")[..8];
            // Created as the tester, who becomes its member.
            await AppHost.Run(() => AppHost.Get<IEvsaTraClient>().CreateFieldTest(new FieldTestCreateDto { Name = name, Manufacturer = "Acme", Model = "Trail 3", ModelYear = 2024 }));
            var shortId = (await ServerTest(name)).ShortId;
            // A different user, who cannot see the test until joining.
            Assert.True(await AppHost.SignInAsync("fieldtests-joiner"));
            Assert.Null(await ServerTest(name));

            var join = AppHost.Run(async () =>
            {
                // The scan page is built directly with the app's client and dialogs, and
                // HandleResult gets a link ending in the short id.
                var page = new ScanQrPage(AppHost.Get<IEvsaTraClient>(), AppHost.Get<Acr.UserDialogs.IUserDialogs>());
                await Shell.Current.Navigation.PushModalAsync(page);
                await page.HandleResult("https://join.test/" + shortId);
                return true;
            });
            // The join confirmation names the field test, and answering Yes lets the join task
            // finish.
            Assert.Contains(name, await AppHost.AnswerAsync("Yes"));
            await join;
            // The joiner's list now includes the test.
            Assert.NotNull(await ServerTest(name));
        }

        [Fact]
        public async Task EmptyCreateIsRefused()
        {
            await SignInAsTester();
            // The number of field tests before the attempt.
            var count = (await AppHost.Run(() => AppHost.Get<IEvsaTraClient>().GetFieldTestListAsync())).Count;
            var vm = await AppHost.Run(async () =>
            {
                var create = AppHost.Get<FieldTestCreateViewModel>();
                // Appears first, so the form is set up as the page leaves it before the empty
                // create.
                await create.OnAppearingAsync(default);
                create.CreateNewCommand.Execute(null);
                return create;
            });

            // GetErrors returns a non-generic sequence, hence Cast<object>; both required fields
            // must report errors.
            Assert.NotEmpty(vm.Model.GetErrors(nameof(FieldTestCreateModel.TestName)).Cast<object>());
            Assert.NotEmpty(vm.Model.GetErrors(nameof(FieldTestCreateModel.Manufacturer)).Cast<object>());
            // A short wait lets any request that got past validation reach the server before the
            // second count.
            await Task.Delay(300);
            Assert.Equal(count, (await AppHost.Run(() => AppHost.Get<IEvsaTraClient>().GetFieldTestListAsync())).Count);
        }
    }
}
