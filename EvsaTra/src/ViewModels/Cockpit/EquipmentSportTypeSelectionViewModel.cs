/*
 * Lets the user pick one piece of equipment, filtered by sport type. RefreshCommand loads all
 * equipment on a background task and maps it into selectable copies kept in allEquipments.
 * UpdateShownEquipments then rebuilds the bound Equipments list on the main thread. The
 * property-change handler ties the two selections together: a new sport type clears a selection of
 * another sport type, refilters the list and may auto-pick a fallback item, and a new selection
 * updates every item's highlight flag. ConfirmSelectionCommand passes Selected to EquipmentService
 * and broadcasts it through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZiP.App.Mvvm.Utils.ObservableCollection;
using Command = Xamarin.Forms.Command;
using EvsaTra.Resources;
using EvsaTra.Views.Cockpit;

namespace EvsaTra.ViewModels.Cockpit
{
    /// <summary>
    /// An equipment record with a highlight flag; the flag raises change notification only when its
    /// value actually changes.
    /// </summary>
    public class EquipmentSelectionModel : Common.Persistence.Model.Equipment
    {
        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value) return;
                isSelected = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }

    public class EquipmentSportTypeSelectionViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// Message names for MessagingCenter: the first is received from CockpitPage, the second is
        /// sent when a selection is confirmed.
        /// </summary>
        public const string RefreshEquipments = nameof(RefreshEquipments);
        public const string EquipmentSelectedMessage = nameof(EquipmentSelectedMessage);

        /// <summary>
        /// Full mapped list, including items that are never shown; stays null until the first
        /// successful load.
        /// </summary>
        private IList<EquipmentSelectionModel> allEquipments;
        private EquipmentSelectionModel selected;
        private SportTypeItem selectedSportType;
        private bool isRefreshing;

        [EvsaTra.Core.Annotations.Preserve]
        public EquipmentSportTypeSelectionViewModel(ILoggerFactory loggerFactory, SportConfig sportConfig) : base(loggerFactory)
        {
            Equipments = new ObservableCollection<EquipmentSelectionModel>();

            // Every enum value becomes an item, ordered by the comparer built from sportConfig.
            SportTypes = new ObservableCollection<SportTypeItem>(
                 ((SportTypesEnum[])Enum.GetValues(typeof(SportTypesEnum)))
                .OrderBy(x => x, new SportConfig.SportTypeComparer(sportConfig))
                .Select(x => new SportTypeItem(x))
                .ToList()
            );

            Mapper = MapperFactory();

            // The stored selection becomes a separate mapped copy, so later matching against
            // loaded items goes by Id rather than by reference.
            if(AppStateService.AppState.SelectedEquipment != null)
            {
                Selected = Mapper.Map<EquipmentSelectionModel>(AppStateService.AppState.SelectedEquipment);
            }

            // With no selection, or no sport type matching it, the first sport type in sorted
            // order is used.
            SelectedSportType = SportTypes.FirstOrDefault(x => x.Type == Selected?.SportType)
                     ?? SportTypes.FirstOrDefault();

            // The refresh message only sets IsRefreshing; it does not load anything itself.
            MessagingCenter.Subscribe<CockpitPage>(this, RefreshEquipments, (x) => this.IsRefreshing = true);
        }

        public IMapper Mapper { get; }

        [ZiP.App.Mvvm.Input.CommandDependsOn(nameof(Selected))]
        public ICommand ConfirmSelectionCommand
            => CreateCommand(() =>
            {
                // The service is updated before the message goes out, so receivers see the new
                // selection already applied.
                EquipmentService.SelectEquipment(Selected);

                MessagingCenter.Send<EquipmentSportTypeSelectionViewModel, EquipmentSelectionModel>(this, EquipmentSelectedMessage, Selected);
            }, () => Selected != null);

        public ObservableCollection<EquipmentSelectionModel> Equipments { get; }

        public EquipmentSelectionModel Selected
        {
            get => selected;
            set
            {
                if (object.Equals(selected, value)) return;
                selected = value;
                // Raising the command's name makes bindings re-read it and re-check its
                // can-execute condition, which depends on Selected.
                RaisePropertyChanged(nameof(ConfirmSelectionCommand));
                RaisePropertyChanged(nameof(Selected));
            }
        }

        public SportTypeItem SelectedSportType
        {
            get => selectedSportType;
            set
            {
                if (object.Equals(selectedSportType, value)) return;
                selectedSportType = value;
                RaisePropertyChanged(nameof(ConfirmSelectionCommand));
                RaisePropertyChanged(nameof(SelectedSportType));
            }
        }

        public ObservableCollection<SportTypeItem> SportTypes { get; }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value) return;
                isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// A new Command is created on every read of this property.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
            await TryLoadEquipments()
        );

        public ICommand SelectedEquipmentCommand
            => CreateCommand<EquipmentSelectionModel>(equipment =>
            {
                Selected = equipment;
            });


        private async Task TryLoadEquipments()
        {
            IsRefreshing = true;

            // Loading runs off the UI thread. Failures are caught inside, logged and shown in a
            // snackbar, so IsRefreshing is always reset afterwards.
            await Task.Run(async () =>
            {
                NetworkStatusService.NotifyIfNoInternetConnectionAvailable();

                try
                {
                    var equipments = await LoadEquipments();

                    allEquipments = Mapper.Map<List<EquipmentSelectionModel>>(equipments);

                    await UpdateShownEquipments();
                }
                catch (Exception e)
                {
                    Logger.LogError(e, "Error refreshing equipmments");
                    Snackbar.ShowError(AppResources.EquipmentSportTypeLoadEquipmentsError);
                }
            });

            IsRefreshing = false;
        }

        protected override async void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedSportType))
            {
                // A selection belonging to another sport type is dropped before the list is
                // refiltered.
                if(Selected != null && Selected.SportType != SelectedSportType?.Type)
                {
                    Selected = null;
                }

                await UpdateShownEquipments();

                var equipmentsVisibleForSelectedSportType = allEquipments?.Where(x => x.SportType == SelectedSportType?.Type).ToArray();

                // If two items exist for the sport type and both are fallbacks, the first one is
                // selected; one non-fallback item prevents this. With no items at all, All is true
                // and Selected becomes null. Before any load, the null check skips this step.
                if(equipmentsVisibleForSelectedSportType?.All(x => x.IsFallback) == true)
                {
                    Selected = equipmentsVisibleForSelectedSportType.FirstOrDefault(x => x.IsFallback);
                }
            }
            else if(e.PropertyName == nameof(Selected))
            {
                HighlightSelectedEquipment();
            }
        }

        private void HighlightSelectedEquipment()
        {
            if(allEquipments != null)
            {
                foreach (var equipment in allEquipments)
                {
                    // Items are matched by Id, so exactly the item sharing Selected's Id is
                    // flagged.
                    equipment.IsSelected = equipment.Id == Selected?.Id;
                }
            }

            // Selected may be a copy that is not in allEquipments, so its own flag is set
            // directly.
            if (Selected != null)
            {
                Selected.IsSelected = true;
            }
        }

        private async Task UpdateShownEquipments()
        {
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
            {
                Equipments.Clear();

                // Once data is loaded, the stored app-state selection is resolved to the loaded
                // item with the same Id, but only while nothing is selected.
                if (AppStateService.AppState.SelectedEquipment != null && Selected == null)
                {
                    Selected = allEquipments?.FirstOrDefault(x => x.Id == AppStateService.AppState.SelectedEquipment.Id);
                }

                if (allEquipments != null && SelectedSportType != null)
                {
                    // Deleted, field-testing and fallback items are never listed, though a
                    // fallback can still become Selected.
                    this.Equipments.AddRange(allEquipments.Where(x => x.SportType == SelectedSportType.Type && !x.IsDeleted && !x.IsFieldTesting && !x.IsFallback));

                    HighlightSelectedEquipment();
                }
            });
        }

        private async Task<IList<Common.Persistence.Model.Equipment>> LoadEquipments()
        {
            try
            {
                IsBusy = true;

                // IsBusy is reset in finally, and the rethrow lets TryLoadEquipments report the
                // error to the user.
                return (await EquipmentService.GetAllEquipmentsAsync()).ToList();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error loading equipments");
                throw;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
