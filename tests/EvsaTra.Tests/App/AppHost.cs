using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Host;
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

        public static Task<T> Run<T>(Func<T> call) => Loop.Invoke(() => Task.FromResult(call()));
    }
}
