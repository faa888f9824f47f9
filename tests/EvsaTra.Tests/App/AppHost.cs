using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Api.Models.User;
using EvsaTra.Config;
using EvsaTra.Host;
using EvsaTra.Services;
using EvsaTra.Server;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvsaTra.Tests.App
{
    /// <summary>
    /// The app as the stand-in phone host starts it, once per test run, against the server
    /// replacement on a loopback port, with its data folder in a fresh temporary folder.
    /// </summary>
    public static class AppHost
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "evsatra-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly WebApplication Server;
        public static readonly MainLoop Loop = new MainLoop();

        static AppHost()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("EVSATRA_HOME", Home);
            Server = EvsaTraServer.Create("--urls=http://127.0.0.1:0", "--EVSATRA_FIELD_TESTERS=tester");
            Server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("EVSATRA_BASE_URL", Server.Urls.First());
            var loop = Loop; // the main thread must not wait for this type's initialisation
            new Thread(loop.Run) { IsBackground = true }.Start();
            loop.Invoke(() => EvsaTra.Host.Program.Start(loop)).Wait();
        }

        public static Task<T> Run<T>(Func<Task<T>> call) => Loop.Invoke(call);

        public static T Get<T>() => DependencyConfig.Instance.GetInstance<T>();

        /// <summary>Waits (up to 10 s) for a dialog to open and answers it; null takes its first choice.</summary>
        public static async Task<string> AnswerAsync(string answer)
        {
            for (var i = 0; i < 100 && EvsaTra.Host.Program.PendingDialogs == 0; i++) await Task.Delay(100);
            var shown = EvsaTra.Host.Program.LastDialog;
            await Loop.Invoke(() => EvsaTra.Host.Program.Answer(answer));
            return shown;
        }

        /// <summary>Registers the user on the server (once) and signs the app in as that user.</summary>
        public static Task<bool> SignInAsync(string user, string password = "secret1") => Run(async () =>
        {
            await Get<IEvsaTraClient>().RegisterAsync(new UserRegisterDto { UserName = user, Email = user + "@mail.test", Password = password, ConfirmPassword = password });
            var ok = await Get<IAuthService>().LoginAsync(user, password);
            await Get<IAppStateService>().RefreshAsync(true);
            return ok;
        });

        public static Task<T> Run<T>(Func<T> call) => Loop.Invoke(() => Task.FromResult(call()));

        /// <summary>Waits (up to 20 s) until the condition holds on the main loop, and asserts it.</summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !await Run(condition); i++) await Task.Delay(100);
            Assert.True(await Run(condition));
        }
    }
}
