using System;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.ViewModels.Recordings;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace EvsaTra.Tests.App
{
    public class RecordingsTests
    {
        readonly ITestOutputHelper o;
        public RecordingsTests(ITestOutputHelper o) => this.o = o;

        [Fact]
        public async Task Explore()
        {
            Assert.True(await AppHost.SignInAsync("rec-explore"));
            var vm = await AppHost.Run(() => AppHost.Get<RecordingsViewModel>());
            var t = AppHost.Run(async () => { try { await ((ZiP.App.Mvvm.Input.Interfaces.IAsyncCommand)vm.SyncActivitiesCommand).ExecuteAsync(null); return "ok"; } catch (Exception e) { return e.ToString(); } });
            o.WriteLine("dialog: " + await AppHost.AnswerAsync(null));
            o.WriteLine(await t);
        }
    }
}
