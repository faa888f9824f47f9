/*
 * Each test runs its body on the app host through AppHost.Run and then asserts on the value it
 * returns. One test signs out, builds a fresh App and checks its first page and that page's two
 * buttons. The other resolves every view model registered in the dependency container.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using EvsaTra.Api;
using EvsaTra.Config;
using EvsaTra.Host;
using EvsaTra.Views.Startup;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class StartTests
    {
        [Fact]
        public async Task SignedOutStartShowsSelectionPage()
        {
            var page = await AppHost.Run(async () =>
            {
                await DependencyConfig.Instance.GetInstance<IAuthService>().LogoutAsync();
                var app = new EvsaTra.App();
                return EvsaTra.Host.Program.CurrentPage(app);
            });

            Assert.IsType<SelectionPage>(page);
            // Button texts are compared in order, so reordering the buttons in the page's single
            // Grid fails the test.
            Assert.Equal(new[] { "Register", "Log in" }, page.LogicalChildren.OfType<Grid>().Single().Children.OfType<Button>().Select(b => b.Text));
        }

        [Fact]
        public async Task ContainerResolvesEveryViewModel()
        {
            // Collects every typed service in the EvsaTra.ViewModels namespaces whose name ends in
            // ViewModel and resolves each one, so any registration that cannot be built throws and
            // fails the test.
            var viewModels = await AppHost.Run(() => DependencyConfig.Instance.Container.ComponentRegistry.Registrations
                .SelectMany(r => r.Services.OfType<Autofac.Core.TypedService>())
                .Select(s => s.ServiceType)
                .Where(t => t.Namespace?.StartsWith("EvsaTra.ViewModels") == true && t.Name.EndsWith("ViewModel"))
                .Select(t => DependencyConfig.Instance.Container.Resolve(t))
                .ToList());

            // The count is of service entries, not distinct types, so a view model exposed by two
            // registrations is counted twice.
            Assert.Equal(24, viewModels.Count);
        }
    }
}
