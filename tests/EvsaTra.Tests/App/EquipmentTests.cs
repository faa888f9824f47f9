/*
 * Checks the equipment list view model against the test server. It covers a fresh account's list
 * on first appearing, its statistics after a ride is posted, and the filter for deleted equipment.
 * Each test signs in its own user, so what one test changes on the server is not seen by the
 * other.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.ViewModels.Equipment;
using Xunit;
using ZiP.App.Mvvm.Input.Interfaces;

namespace EvsaTra.Tests.App
{
    public class EquipmentTests
    {
        [Fact]
        public async Task RefreshSyncsEquipmentAndListsItWithStatistics()
        {
            await AppHost.SignInAsync("equip-stats");
            var vm = await AppHost.Run(() => AppHost.Get<EquipmentListViewModel>());
            // Appearing syncs equipment from the server into the list; it is awaited, so the count
            // below is final.
            await AppHost.Run(async () => { await vm.OnAppearingAsync(CancellationToken.None); return true; });
            // a default equipment for every sport type and the trekking bike; no battery pack, nothing deleted
            Assert.Equal(Enum.GetValues<EvsaTra.Core.SportTypesEnum>().Length + 1, vm.Equipments.Count);
            Assert.Contains("Velo Trekking", vm.Equipments.Select(e => e.Name));

            var trekking = vm.Equipments.Single(e => e.Name == "Velo Trekking");
            // Posts a ride on the trekking bike; the next refresh has to show its totals on that
            // equipment.
            Assert.NotNull(await NewsFeedTests.PostAsync(NewsFeedTests.Ride("Gear ride", new DateTimeOffset(2030, 5, 1, 8, 0, 0, TimeSpan.Zero), trekking.Id)));
            // The command is not awaited, so the loop below polls IsBusy every 50 ms until the
            // refresh ends.
            await AppHost.Run(() => { vm.RefreshCommand.Execute(null); return true; });
            while (await AppHost.Run(() => vm.IsBusy)) await Task.Delay(50);

            var listed = vm.Equipments.First();
            // The ridden bike is expected first, carrying the distance, duration and ascent
            // asserted here.
            Assert.Equal(("Velo Trekking", 5000d, TimeSpan.FromMinutes(10), 50d), (listed.Name, listed.Distance, listed.Duration, listed.AscElevation));
            Assert.StartsWith("/media/", listed.PictureRelUrl);
        }

        [Fact]
        public async Task ShowDeletedListsOnlyDeletedEquipment()
        {
            await AppHost.SignInAsync("equip-deleted");
            var vm = await AppHost.Run(() => AppHost.Get<EquipmentListViewModel>());
            // The command is cast to IAsyncCommand, so the test can await the load instead of
            // polling.
            await AppHost.Run(async () => { await ((IAsyncCommand)vm.ShowDeletedEquipmentCommand).ExecuteAsync(null); return true; });

            // This account is expected to hold exactly one deleted item, listed alone.
            Assert.Equal(new[] { " Old bike" }, vm.Equipments.Select(e => e.Name));
        }
    }
}
