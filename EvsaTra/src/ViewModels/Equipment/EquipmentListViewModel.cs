/*
 * Lists the user's equipment together with usage statistics. OnAppearingAsync and the two commands
 * all run LoadEquipments, which clears the list, maps the stored equipment into list items and
 * merges statistics fetched from the client by equipment id. It then adds the items sorted by
 * distance. IsBusy is set for the whole load, and both load commands are disabled while it is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using AutoMapper;

using Microsoft.Extensions.Logging;

using EvsaTra.Core.Annotations;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.ViewModels.Base;

using SportPortal.Core.Equipment;

using ZiP.App.Mvvm.Input;
using ZiP.App.Mvvm.Models;
using ZiP.App.Mvvm.Utils.ObservableCollection;

namespace EvsaTra.ViewModels.Equipment
{
    /// <summary>
    /// Flat row model for the list. Id and the statistics fields are filled separately from the
    /// mapped equipment data.
    /// </summary>
    public class EquipmentListItem
    {
        public string Id { get; set; }
        
        public string PictureRelUrl { get; set; }
        public double Weight { get; set; }
        public string Name { get; set; }
        public double Distance { get; set; }
        public double AscElevation { get; set; }
        public double DscElevation { get; set; }
        public TimeSpan Duration { get; set; }
    }

    public class EquipmentListViewModel : EvsaTraViewModelBase
    {
        private readonly Func<IMapper> mapperFactory;

        private EquipmentListItem selectedItem;

        public ObservableCollection<EquipmentListItem> Equipments { get; } = new();

        [Preserve]
        public EquipmentListViewModel(ILoggerFactory loggerFactory, Func<IMapper> mapperFactory)
            : base(loggerFactory)
        {
            this.mapperFactory = mapperFactory;
        }

        /// <summary>
        /// The can-execute checks read IsBusy, so a refresh cannot start while a load is still
        /// running.
        /// </summary>
        [CommandDependsOn(nameof(IsBusy))]
        public ICommand RefreshCommand => CreateCommand(
            async () => { await LoadEquipments(); },
            () => !IsBusy);

        /// <summary>
        /// Loads the deleted items instead of the active ones.
        /// </summary>
        [CommandDependsOn(nameof(IsBusy))]
        public ICommand ShowDeletedEquipmentCommand => CreateAsyncCommand(
            async () => { await LoadEquipments(true); },
            () => !IsBusy);

        public ICommand EditOrAddCommand => CreateCommand<EquipmentListItem>(
            equipment => { });
        
        public EquipmentListItem SelectedItem
        {
            get => this.selectedItem;
            set
            {
                if (Equals(this.selectedItem, value))
                {
                    return;
                }

                this.selectedItem = value;

                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);

            await LoadEquipments();
        }

        /// <summary>
        /// The showDeleted flag selects exactly one group: false lists only items not deleted, and
        /// true lists only deleted ones.
        /// </summary>
        private async Task LoadEquipments(bool showDeleted = false)
        {
            IsBusy = true;
            try
            {
                // The list is emptied first, so it stays empty until the whole load, including the
                // statistics call, has finished.
                Equipments.Clear();

                var mapper = this.mapperFactory.Invoke();

                // Items flagged as battery packs are always left out, whatever the deleted filter
                // says.
                var equipments = (await EquipmentService.GetAllEquipmentsAsync()).Where(x => !x.EquipmentFlags.HasFlag(EquipmentFlags.BatteryPack) && x.IsDeleted == showDeleted);
                var equipmentResult = new List<EquipmentListItem>();
                foreach (var equipment in equipments)
                {
                    var equipmentItem = mapper.Map<EquipmentListItem>(equipment);
                    equipmentItem.Weight = equipment.Weight;
                    // Manufacturer and name are joined with a space. A null part simply becomes
                    // empty text, so "Acme" and "Trail" give "Acme Trail".
                    equipmentItem.Name = equipment.Manufacturer + " " + equipment.Name;
                    equipmentResult.Add(equipmentItem);
                }

                // A null statistics result leaves each item with the values set by the mapper.
                var stats = await Client.GetEquipmentsStatisticsAsync();
                if (stats != null)
                {
                    foreach (var stat in stats)
                    {
                        // Matched by Id. Statistics with no matching item are ignored, and if
                        // several entries share an id, the last one overwrites the earlier ones.
                        var equipmentItem = equipmentResult.FirstOrDefault(x => x.Id == stat.EquipmentId);
                        if (equipmentItem != null)
                        {
                            equipmentItem.AscElevation = stat.AscElevation;
                            // A duration of 3600 seconds becomes one hour. The distance is scaled
                            // by 1000, so 2.5 becomes 2500.
                            equipmentItem.Duration = TimeSpan.FromSeconds(stat.Duration);
                            equipmentItem.Distance = stat.Distance * 1000;
                            equipmentItem.DscElevation = stat.DscElevation;
                        }
                    }
                }

                // Sorted by descending distance, so items without statistics usually come last.
                Equipments.AddRange(equipmentResult.OrderByDescending(x => x.Distance));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
