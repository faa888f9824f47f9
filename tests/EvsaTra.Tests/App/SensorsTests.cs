/*
 * Exercises Bluetooth sensor handling: scanning, connecting, heart-rate readings, repeated
 * discovery and an adapter that is switched off. Each test writes its own device description file
 * and points EVSATRA_BLE at it, so every test looks for a fresh device id. Observables from the
 * sensor service are consumed with timeouts, so a missing device or reading fails within 10 s
 * instead of hanging.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Core;
using EvsaTra.Core.Models;
using EvsaTra.Sensors;
using EvsaTra.ViewModels;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class SensorsTests
    {
        /// <summary>A heart-rate belt (72, then 154 bpm) in a new EVSATRA_BLE file; the BLE stand-in reads the file again once it changes.</summary>
        private static Guid WriteBleFile(bool adapterOn)
        {
            // A new Guid per call lets each test pick out its own belt among devices that other
            // tests described.
            var id = Guid.NewGuid();
            var path = Path.Combine(AppHost.Home, $"ble-{id:N}.json");
            File.WriteAllText(path, $@"{{""adapterOn"": {adapterOn.ToString().ToLowerInvariant()}, ""intervalMs"": 20, ""devices"": [{{""id"": ""{id}"", ""name"": ""Belt"",
                ""serviceUuids"": [""0000180d-0000-1000-8000-00805f9b34fb""], ""characteristics"": {{""00002a37-0000-1000-8000-00805f9b34fb"": [""0048"", ""009A""]}}}}]}}");
            Environment.SetEnvironmentVariable("EVSATRA_BLE", path);
            return id;
        }

        [Fact]
        public async Task ScanConnectAndReadHeartRate()
        {
            var id = WriteBleFile(true).ToString();
            var service = AppHost.Get<IEvsaTraSensorService>();
            using var scan = new CancellationTokenSource();
            // The scan keeps reporting found sensors. The first batch containing this id is taken,
            // and then the scan token is cancelled.
            var sensor = await AppHost.Run(async () => await (await service.RefreshSensors(scan.Token))
                .SelectMany(found => found.OfType<BleSensor>().Where(s => s.Id == id)).FirstAsync().Timeout(TimeSpan.FromSeconds(10)));
            scan.Cancel();
            Assert.Equal(SensorDataType.BleHeartrate, sensor.Type);

            var start = DateTimeOffset.Now;
            // ToTask subscribes right away, before connecting, so no reading is missed. The
            // timestamp filter drops readings from before this test, and two values are collected.
            var beats = service.WhenSensorDataReceived.Select(d => d.BleHeartRate).Where(h => h?.Timestamp >= start)
                .Select(h => h.BeatsPerMinute).Take(2).ToList().Timeout(TimeSpan.FromSeconds(10)).ToTask();
            var page = AppHost.Get<SensorDataViewModel>();
            var shownOn = new System.Collections.Concurrent.ConcurrentQueue<Thread>();
            // Records the thread each SensorValueGroupings change is raised on, so every change
            // can be required to come from the app loop's thread.
            page.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(SensorDataViewModel.SensorValueGroupings)) shownOn.Enqueue(Thread.CurrentThread); };
            var connected = await AppHost.Run(async () =>
            {
                await page.OnAppearingAsync(CancellationToken.None);
                await service.ConnectAsync(sensor);
                return (await service.ConnectedSensors.FirstAsync()).Contains(sensor);
            });
            Assert.True(connected);
            Assert.Equal(new uint?[] { 72, 154 }, await beats);
            await AppHost.Run(async () => { await page.OnDisappearingAsync(CancellationToken.None); return true; });
            Assert.NotEmpty(shownOn);
            Assert.All(shownOn, t => Assert.Same(AppHost.Loop.Thread, t));

            await AppHost.Run(async () => { await service.DisconnectAsync(sensor); return true; });
            Assert.False(service.GetIsConnected(sensor));
        }

        [Fact]
        public async Task SensorFoundAgainByRefreshIsWatchedOnce()
        {
            var id = WriteBleFile(true).ToString();
            var viewModel = AppHost.Get<SensorsViewModel>();
            SensorBase belt = null;
            // Two rounds of appearing and disappearing make the view model find the same belt
            // twice.
            for (var round = 0; round < 2; round++)
            {
                await AppHost.Run(async () => { await viewModel.OnAppearingAsync(CancellationToken.None); return true; });
                for (var i = 0; i < 100 && (belt = await AppHost.Run(() => viewModel.SensorGroupings.SelectMany(g => g).FirstOrDefault(s => s.Id == id))) == null; i++) await Task.Delay(100);
                await AppHost.Run(async () => { await viewModel.OnDisappearingAsync(CancellationToken.None); return true; });
            }

            var raised = await AppHost.Run(() =>
            {
                var count = 0;
                // Counts SensorGroupings notifications while IsAvailable is flipped once. A count
                // of 1 shows the belt is watched only once, despite being found in both rounds.
                System.ComponentModel.PropertyChangedEventHandler counter = (_, e) => count += e.PropertyName == nameof(SensorsViewModel.SensorGroupings) ? 1 : 0;
                viewModel.PropertyChanged += counter;
                belt.IsAvailable = !belt.IsAvailable;
                viewModel.PropertyChanged -= counter;
                // Flips IsAvailable back after unsubscribing, so the belt is left as it was.
                belt.IsAvailable = !belt.IsAvailable;
                return count;
            });
            Assert.Equal(1, raised);
        }

        [Fact]
        public async Task BluetoothOffIsToldAndFindsNothing()
        {
            var id = WriteBleFile(false).ToString();
            var viewModel = AppHost.Get<SensorsViewModel>();
            var refresh = AppHost.Run(async () => { await viewModel.OnAppearingAsync(CancellationToken.None); return true; });

            // With the adapter off, appearing raises an alert, which is dismissed with its
            // Abbrechen button. Only then can the refresh finish, and the belt must not be listed.
            Assert.StartsWith("[alert] Bluetooth ist ausgeschaltet", await AppHost.AnswerAsync("Abbrechen"));
            await refresh;
            var listed = await AppHost.Run(() => viewModel.SensorGroupings.SelectMany(g => g).Select(s => s.Id).ToList());
            Assert.DoesNotContain(id, listed);
        }
    }
}
