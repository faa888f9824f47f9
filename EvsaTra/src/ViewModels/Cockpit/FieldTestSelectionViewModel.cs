/*
 * Lists field tests grouped by model year, manufacturer and model. In browse mode, tapping a test
 * opens its details page; in selection mode, the user picks one and confirms it, and the test and
 * its equipment are sent through MessagingCenter before the page is popped. Loading syncs
 * equipment and then fetches the list into `tests`, and CreateOrUpdateGrouping rebuilds FieldTests
 * from `tests` after every change. Tests can also arrive from the create page's message or a QR
 * scan; these are appended to `tests`, regrouped, selected and scrolled into view through the
 * ScrollTo delegate supplied by the view.
 */
using AutoMapper;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Microsoft.Extensions.Logging;

using MoreLinq;

using EvsaTra.Api;
using EvsaTra.Common.Messaging;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Base;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.Views.FieldTesting;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

using ZiP.App.Mvvm;

namespace EvsaTra.ViewModels.Cockpit
{
    public class FieldTestSelectionViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// Key used with MessagingCenter.Send in ConfirmSelection, so subscribers must use this
        /// key, this view model as sender type and FieldTestSelectionMessageData as payload.
        /// </summary>
        public const string FieldTestSelectedMessage = "FieldTestSelectedMessage";

        private readonly IMapper mapper;
        private readonly Services.IAppStateService appStateService;
        /// <summary>
        /// Starts empty rather than null, so OnAppearingAsync can call Any() before the first load.
        /// </summary>
        private ObservableCollection<FieldTestGroup> fieldTests = new ObservableCollection<FieldTestGroup>();
        private FieldTestGroupItem fieldTest;
        private bool isRefreshing;
        private IDisposable newFieldSubscription;
        private bool isSelection;
        /// <summary>
        /// Raw list behind the grouping, replaced on each load and appended to by creations and
        /// scans; it may hold the same Id twice, which CreateOrUpdateGrouping removes.
        /// </summary>
        private List<FieldTestDto> tests;
        /// <summary>
        /// Set from outside to scroll a list to an item; it may be null, so every call uses
        /// ?.Invoke.
        /// </summary>
        private Action<FieldTestGroupItem> scrollTo;

        [Preserve]
        public FieldTestSelectionViewModel(ILoggerFactory loggerFactory, IMapper mapper, Services.IAppStateService appStateService)
            : base(loggerFactory)
        {
            this.mapper = mapper;
            this.appStateService = appStateService;

            // The default token means a load started by this command cannot be cancelled from
            // here.
            RefreshCommand = new Command(async () => await LoadFieldTestsAndEquipments(default));

            // The returned subscription is kept so Dispose can end it.
            newFieldSubscription = MessagingCenter
                .Subscribe<FieldTestCreateViewModel, FieldTestWithExtras>(this,
                    FieldTestCreateViewModel.NewFieldTestCreatedMessage,
                    NewFieldTestCreated);
        }

        public ICommand RefreshCommand { get; }

        /// <summary>
        /// triggers a refresh, if view model has no existing data.
        /// otherwise appends the new field test to the view models data
        /// </summary>
        private void NewFieldTestCreated(FieldTestCreateViewModel sender, FieldTestWithExtras value)
        {
            // With data already loaded, the new test is appended and regrouped locally; with no
            // data, a refresh is requested instead of building a one-item list.
            if (tests != null && tests.Any())
            {
                tests.Add(value.FieldTest);
                CreateOrUpdateGrouping();
            }
            else
            {
                IsRefreshing = true;
            }

            if (IsSelection)
            {
                // Grouping maps fresh FieldTestGroupItem objects, so the item is found again by
                // Id; on the refresh path it is not in FieldTests yet and FieldTest becomes null.
                FieldTest = FieldTests.SelectMany(x => x).FirstOrDefault(x => x.Id == value.FieldTest.Id);

                if(fieldTest != null)
                {
                    ScrollTo?.Invoke(fieldTest);
                }
            }
        }

        public ObservableCollection<FieldTestGroup> FieldTests
        {
            get => fieldTests;
            private set
            {
                // Compares references, and CreateOrUpdateGrouping always builds a new collection,
                // so every regroup raises the change.
                if (Equals(FieldTests, value))
                    return;

                fieldTests = value;
                RaisePropertyChanged(nameof(FieldTests));
            }
        }

        public FieldTestGroupItem FieldTest
        {
            get => fieldTest;
            set
            {
                if (Equals(fieldTest, value))
                    return;

                fieldTest = value;
                // Raised so bindings re-read ConfirmCommand, whose CanExecute depends on FieldTest
                // being non-null.
                RaisePropertyChanged(nameof(ConfirmCommand));
                RaisePropertyChanged(nameof(FieldTest));
            }
        }
        public object CancelCommand => CreateCommand(Cancel);

        [ZiP.App.Mvvm.Input.CommandDependsOn(nameof(FieldTest))]
        public ICommand ConfirmCommand => CreateCommand(ConfirmSelection, () => FieldTest != null);

        async void Cancel() => await Shell.Current.Navigation.PopAsync();
        
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                    return;

                isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        public ICommand CreateNewFieldTest => CreateCommand(CreateNew);

        /// <summary>
        /// Switches OpenDetails from opening a details page to merely setting FieldTest, and makes
        /// newly created tests become selected.
        /// </summary>
        public bool IsSelection
        {
            get => isSelection;
            set
            {
                if (isSelection == value)
                    return;

                isSelection = value;
                RaisePropertyChanged(nameof(IsSelection));
            }
        }

        public ICommand OpenDetails => CreateAsyncCommand<FieldTestGroupItem>(ShowFieldTestDetails);

        /// <summary>
        /// The loading dialog is hidden in catch and again in finally, so both the success and
        /// failure paths close it.
        /// </summary>
        private async Task ShowFieldTestDetails(FieldTestGroupItem selectedItem)
        {
            if (!IsSelection)
            {
                try
                {
                    Dialogs.ShowLoading("Fieldtest details are loading...");

                    var detailsPage = new FieldTestPage();
                    // ConfigureAwait(true) keeps the rest on the captured context, where the page
                    // is initialised and pushed; the equipment part of the tuple is not used here.
                    var (_, details) = await LoadWithDetails(selectedItem).ConfigureAwait(true);

                    detailsPage.ViewModel.Init(details.FieldTest, details.ComponentTypes, false);

                    await Shell.Current.Navigation.PushAsync(detailsPage);
                }
                catch(Exception ex)
                {
                    Dialogs.HideLoading();
                    Snackbar.ShowError("Failed to load details. Please check internet connection and try again.");
                    Logger.LogError(ex, "Failed to load test details");
                }
                finally
                {
                    Dialogs.HideLoading();
                }
                return;
            }

            FieldTest = selectedItem;
        }

        public ICommand ScanFieldTestQr => CreateCommand(ScanFieldTest);

        public Action<FieldTestGroupItem> ScrollTo
        {
            get => scrollTo;
            set
            {
                if (Equals(ScrollTo, value))
                    return;

                scrollTo = value;
                RaisePropertyChanged(nameof(ScrollTo));
            }
        }

        /// <summary>
        /// Asks for camera permission first; only when it is granted is the scanner pushed modally,
        /// and its Picked event feeds Page_Picked.
        /// </summary>
        async void ScanFieldTest()
        {
            var permission = await Permissions.RequestAsync<Permissions.Camera>();

            if(permission == PermissionStatus.Granted)
            {
                var scanPage = new ScanQrPage(Client, Dialogs);
                scanPage.Picked += Page_Picked;
                await Shell.Current.Navigation.PushModalAsync(scanPage);
            }
            else
            {
                Snackbar.ShowError("Required camera permission not granted!");
            }
        }

        /// <summary>
        /// A null result is ignored; otherwise the scanned test is added even before any load,
        /// because `tests` is created on demand, and it is selected whether or not IsSelection is
        /// set.
        /// </summary>
        private void Page_Picked(object sender, ScanQrPageEventArgs e)
        {
            if (e.Result == null)
                return;

            (tests ??= new List<FieldTestDto>()).Add(e.Result);
            CreateOrUpdateGrouping();
            FieldTest = FieldTests.SelectMany(x => x).FirstOrDefault(x => x.Id == e.Result.Id);

            if (fieldTest != null)
            {
                ScrollTo?.Invoke(FieldTest);
            }
        }

        /// <summary>
        /// Opens the create page only when NotifyIfNoInternetConnectionAvailable returns true.
        /// </summary>
        private async void CreateNew()
        {
            if (NetworkStatusService.NotifyIfNoInternetConnectionAvailable())
            {
                await Shell.Current.Navigation.PushAsync(new FieldTestCreatePage());
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Ends the message subscription so this instance no longer receives new-test messages
            // after disposal.
            newFieldSubscription?.Dispose();
        }

        public override Task OnAppearingAsync(CancellationToken arg)
        {
            if (!FieldTests.Any())
            {
                // Not awaited, so the method returns at once; 400 ms later IsRefreshing is set on
                // the main thread, since the continuation runs off it.
                Task.Delay(400).ContinueWith(x =>
                {
                    Device.BeginInvokeOnMainThread(() => { IsRefreshing = true; });
                });
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Equipment is synced before the list loads. Any failure is logged and swallowed, and
        /// IsRefreshing is reset in finally so the refresh indicator always stops.
        /// </summary>
        private async Task LoadFieldTestsAndEquipments(CancellationToken arg)
        {
            IsRefreshing = true;
            try
            {
                await EquipmentService.SyncEquipments().ConfigureAwait(false);
                await LoadFieldTests().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Failed to load fieldtests");
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        private async Task LoadFieldTests()
        {
            if (NetworkStatusService.NotifyIfNoInternetConnectionAvailable())
            {
                // A null response becomes an empty list, and entries without an EquipmentId are
                // dropped; the assignment replaces `tests`, so scanned or created tests added
                // earlier are discarded.
                tests = (await Client.GetFieldTestListAsync())?
                    .Where(x => !string.IsNullOrEmpty(x.EquipmentId))
                    .ToList() ??
                    new List<FieldTestDto>();

                // After ConfigureAwait(false) this may run off the UI thread, so regrouping, which
                // replaces the bound FieldTests, is marshalled to the main thread.
                Device.BeginInvokeOnMainThread(CreateOrUpdateGrouping);
            }
        }

        /// <summary>
        /// Requires `tests` to be non-null; each caller either checks it, creates it or assigns it
        /// first. Keys sort descending as strings, so "2021 A X" precedes "2020 A X", and a missing
        /// year gives "0 A X", which sorts after both.
        /// </summary>
        private void CreateOrUpdateGrouping()
        {
            // With no user info, userId is null, and each test carrying a UserId is marked
            // IsNotOwn.
            var userId = appStateService.AppState?.UserInfo?.Id;
            // DistinctBy keeps the first entry per Id, so a duplicate appended later does not
            // replace the earlier copy.
            var groupings = tests.DistinctBy(x => x.Id).Select(x =>
            {
                var value = mapper.Map<FieldTestGroupItem>(x);
                value.IsNotOwn = x.UserId != userId;
                return value;
            }).GroupBy(x => $"{x.ModelYear.GetValueOrDefault()} {x.Manufacturer} {x.Model}").OrderByDescending(x => x.Key);

            var fieldTestGroups = new List<FieldTestGroup>();
            foreach (var grouping in groupings)
            {
                // All items in a group share a manufacturer and model, so in practice this orders
                // each group by Start, newest first.
                var list = new List<FieldTestGroupItem>(grouping.OrderBy(x => x.Manufacturer)
                        .ThenBy(x => x.Model)
                        .ThenByDescending(x => x.Start));

                // The group is flagged as e-bike if any one of its items is.
                var group = new FieldTestGroup(grouping.Key, list.Any(x => x.IsEbike), list);

                fieldTestGroups.Add(group);
            }

            FieldTests = new ObservableCollection<FieldTestGroup>(fieldTestGroups);
        }

        /// <summary>
        /// Either tuple element may be null; ConfirmSelection checks both. All equipment is awaited
        /// before the single lookup by EquipmentId.
        /// </summary>
        private async Task<(Common.Persistence.Model.Equipment Equipment, FieldTestWithExtras details)> LoadWithDetails(FieldTestGroupItem test)
        {
            await EquipmentService.GetAllEquipmentsAsync().ConfigureAwait(true);
            var equipment = await EquipmentService.GetEquipment(test.EquipmentId);

            var fieldTestWithDetails = await FieldTestService.LoadFieldTestWithDetailsAsync(test.Id).ConfigureAwait(true);
            return (equipment, fieldTestWithDetails);
        }

        /// <summary>
        /// Reached through ConfirmCommand, whose CanExecute guarantees FieldTest is non-null here.
        /// </summary>
        private async void ConfirmSelection()
        {
            try
            {
                Dialogs.ShowLoading("Fieldtest details are loading...");

                var (equipment, fieldTestWithDetails) = await LoadWithDetails(FieldTest).ConfigureAwait(true);

                if (equipment != null && fieldTestWithDetails != null)
                {
                    // Sending and popping run on the main thread, so the receiver gets the message
                    // before this page leaves the stack.
                    await Device.InvokeOnMainThreadAsync(async () =>
                    {
                        MessagingCenter.Send(this, FieldTestSelectedMessage, new FieldTestSelectionMessageData()
                        {
                            Equipment = equipment,
                            FieldTest = fieldTestWithDetails
                        });

                        await Shell.Current.Navigation.PopAsync(true);
                    });

                    return;
                }

                // Routes a partial load into the same catch path; for example, a missing details
                // object gives "Failed to load details equipment:loaded details: failed".
                throw new Exception("Failed to load details " +
                    $"equipment:{((equipment != null) ? "loaded" : "failed")} " +
                    $"details: { ((fieldTestWithDetails != null) ? "loaded" : "failed")}");

            }
            catch (Exception e)
            {
                Dialogs.HideLoading();
                Snackbar.ShowError("Failed to load details. Please check internet connection and try again.");
                Logger.LogError(e, "Failed to load test details");
            }
            finally
            {
                Dialogs.HideLoading();
            }
        }
    }

    /// <summary>
    /// The group is itself the list of its items and carries the grouping key as Name.
    /// </summary>
    public class FieldTestGroup : List<FieldTestGroupItem>
    {
        public FieldTestGroup(string name, bool isEbike, [NotNull] IEnumerable<FieldTestGroupItem> collection) : base(collection)
        {
            IsEbike = isEbike;
            Name = name;
        }

        public bool IsEbike { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Built by the mapper from a FieldTestDto; IsNotOwn is set afterwards by
    /// CreateOrUpdateGrouping.
    /// </summary>
    public class FieldTestGroupItem
    {
        public int? ModelYear { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }

        public Guid Id { get; set; }
        public string EquipmentId { get; set; }
        public DateTimeOffset? Start { get; set; }
        public string Name { get; set; }
        public bool IsEbike { get; set; }
        public string ShortId { get; set; }
        public bool IsShared { get; set; }
        public bool IsNotOwn { get; set; }
    }

    public class FieldTestSelectionMessageData
    {
        public Common.Persistence.Model.Equipment Equipment { get; set; }
        public FieldTestWithExtras FieldTest { get; set; }
    }

    public class FieldTestWithExtras
    {
        /// <summary>
        /// Both arguments are checked and throw ArgumentNullException when null, so the properties
        /// are non-null after construction.
        /// </summary>
        public FieldTestWithExtras([NotNull] FieldTestDto fieldTest, [NotNull] List<ComponentTypeDto> componentTypes)
        {
            FieldTest = fieldTest ?? throw new ArgumentNullException(nameof(fieldTest));
            ComponentTypes = componentTypes ?? throw new ArgumentNullException(nameof(componentTypes));
        }

        public FieldTestDto FieldTest { get; private set; }
        public List<ComponentTypeDto> ComponentTypes { get; private set; }
    }
}
