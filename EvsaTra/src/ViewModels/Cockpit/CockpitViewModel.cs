/*
 * Drives the tracking cockpit screen: it starts, pauses, resumes and stops GPS activities, shows
 * the recorded positions, key figures and connected sensors, and ties an optional field test and
 * target route to the activity. The constructor subscribes to messages for equipment, field-test
 * and route selection, restores the saved selection, and hooks the tracking service's status,
 * position and key-figure observables. Commands are enabled from Status, which those observables
 * keep current. Stopping an activity runs a dialog-driven flow that either deletes it or moves on
 * to the finish page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Map;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.Services.Interfaces;
using EvsaTra.ViewModels.Base;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.ViewModels.Routes;
using EvsaTra.Views;
using EvsaTra.Views.Cockpit;
using EvsaTra.Views.FieldTesting;
using EvsaTra.Views.Routes;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using ZiP.App.Mvvm.Input;
using ZiP.App.Mvvm.Utils.ObservableCollection;
using Position = Xamarin.Forms.Maps.Position;

namespace EvsaTra.ViewModels.Cockpit
{
    public class CockpitViewModel : EvsaTraViewModelBase
    {
        private readonly IBatteryService batteryService;
        private readonly IMapper mapper;
        /// <summary>
        /// Created in OnAppearingAsync and disposed in OnDisappearingAsync, so a new subscription
        /// exists for each appearance.
        /// </summary>
        private IDisposable activeSensorsSubscription;
        /// <summary>
        /// Holds the instance passed by reference to GetRequiredService in InitFieldTest.
        /// </summary>
        private FieldTestingViewModel fieldTestViewModel;
        /// <summary>
        /// Backing field of the FieldTestingViewModel property that note and media actions use.
        /// </summary>
        private FieldTestingViewModel fieldTestingViewModel;
        /// <summary>
        /// The three tracking subscriptions below are set in TrackingManager_Connected and disposed
        /// in Dispose.
        /// </summary>
        private IDisposable keyfigureSub;
        private IDisposable posSub;
        private IDisposable statusSub;

        [Preserve]
        public CockpitViewModel(ILoggerFactory loggerFactory, IBatteryService batteryService, IMapper mapper)
            : base(loggerFactory)
        {
            MapModel = new TrackingMapModel();
            this.batteryService = batteryService;
            this.mapper = mapper;
            // Each selection message is handled by a method of this class; both route messages go
            // to TrackSelected, which loads the target route.
            MessagingCenter.Subscribe<EquipmentSportTypeSelectionViewModel, EquipmentSelectionModel>(this,
                EquipmentSportTypeSelectionViewModel.EquipmentSelectedMessage,
                EquipmentSelected);
            MessagingCenter.Subscribe<FieldTestSelectionViewModel, FieldTestSelectionMessageData>(this,
                FieldTestSelectionViewModel.FieldTestSelectedMessage,
                FieldTestSelected);
            MessagingCenter.Subscribe<RoutesViewModel, string>(this, RoutesViewModel.SelectedRouteChangedMessage, TrackSelected);
            MessagingCenter.Subscribe<Services.RouteService, string>(this,
                Services.RouteService.RouteImportedMessage,
                TrackSelected);
            // Restores the equipment and field test held in app state, so the cockpit reopens with
            // the previous selection.
            CurrentEquipment = AppStateService.AppState.SelectedEquipment;
            CurrentFieldTest = AppStateService.AppState.SelectedFieldTest;

            if (CurrentFieldTest != null)
            {
                // Copies the field test into a local so the background task keeps the value read
                // here.
                var fieldTest = CurrentFieldTest;
                // Loading runs on a background task; the constructor does not await it. Any
                // failure is logged and shown in a snackbar, and the loading dialog is hidden in
                // every case.
                _ = Task.Run(async () =>
                {
                    Dialogs.ShowLoading("Loading field test details ...");

                    try
                    {
                        var componentTypes = await OfflineCache
                            .GetFromCacheIfOffline(x => x.GetComponentsListAsync(),
                                "GetComponentsListAsync");

                        // InitFieldTest raises PropertyChanged, so it is marshalled back to the
                        // main thread.
                        await Device.InvokeOnMainThreadAsync(() => InitFieldTest(fieldTest, componentTypes));
                    }
                    catch (Exception ex)
                    {
                        Snackbar.ShowError("Error loading field test details");
                        Logger.LogError(ex, "Error loading details");
                    }
                    finally
                    {
                        Dialogs.HideLoading();
                    }
                });
            }

            // Called once here to read the current status and attach the tracking subscriptions.
            TrackingManager_Connected();
            IsEquipmentSelectionVisible = true;
            ActiveSensors = new ObservableCollection<SensorBase>();
        }

        protected FieldTestingViewModel FieldTestingViewModel
        {
            get => fieldTestingViewModel;
            private set
            {
                // Returns early when the value is unchanged, so no redundant PropertyChanged is
                // raised.
                if (Equals(fieldTestingViewModel, value))
                {
                    return;
                }

                fieldTestingViewModel = value;
                RaisePropertyChanged(nameof(FieldTestingViewModel));
            }
        }

        private FieldTestingViewModel InitFieldTest([NotNull] FieldTestDto fieldtest,
            [NotNull] List<ComponentTypeDto> componentTypes)
        {
            if (fieldtest == null)
            {
                throw new ArgumentNullException(nameof(fieldtest));
            }

            if (componentTypes == null)
            {
                throw new ArgumentNullException(nameof(componentTypes));
            }

            // Decided before GetRequiredService is called: Init runs only when no view model was
            // stored yet or it holds a different field test instance, compared by reference.
            // Passing the same instance again reuses the view model untouched.
            var createNew = fieldTestViewModel == null || !ReferenceEquals(fieldTestViewModel.FieldTest, fieldtest);
            var vm = GetRequiredService(ref fieldTestViewModel);
            if (createNew)
            {
                vm.Init(fieldtest, componentTypes, false);
            }

            // Assigns through the property setter so bindings are notified, then returns the same
            // instance.
            return FieldTestingViewModel = vm;
        }


        /// <summary>
        /// Null when no target route is set; filled by LoadTargetRoute and cleared when a route is
        /// reset.
        /// </summary>
        public Position[] TargetRoute
        {
            get;
            private set;
        }

        public Common.Persistence.Model.Equipment CurrentEquipment
        {
            get;
            set;
        }

        public ICommand CollapseCommand =>
            CreateCommand(() => { IsMapCollapsed = !IsMapCollapsed; }, null, nameof(CollapseCommand));

        /// <summary>
        /// Media can be added only once tracking has started and the media service reports itself
        /// available.
        /// </summary>
        [CommandDependsOn(nameof(Status))]
        public ICommand AddMediaCommand => CreateAsyncCommand(OnAddMediaAsync,
            () => Status != TrackingStatus.NotStarted && MediaService.IsAvailable, false, nameof(AddMediaCommand));

        public bool IsMapCollapsed
        {
            get;
            set;
        }

        public KeyfigureData LastKeyFigure
        {
            get;
            set;
        }

        public TrackingMapModel MapModel
        {
            get;
        }

        [CommandDependsOn(nameof(Status))]
        public ICommand PauseCommand
            => CreateAsyncCommand(async () => await PauseActivity().ConfigureAwait(false),
                () => Status == TrackingStatus.Running, false, nameof(PauseCommand));

        [CommandDependsOn(nameof(Status))]
        public ICommand ResumeCommand
            => CreateAsyncCommand(async () => await ResumeActivity().ConfigureAwait(false),
                () => Status == TrackingStatus.Paused, false, nameof(ResumeCommand));

        public ICommand ShowEquipmentSelection => CreateCommand(ToggleEquipmentSelectionDialog, null,
            nameof(ShowEquipmentSelection));

        [CommandDependsOn(nameof(Status))]
        public ICommand StartCommand
            => CreateAsyncCommand(async () => await StartTracking().ConfigureAwait(false),
                () => Status == TrackingStatus.NotStarted, false, nameof(StartCommand));

        /// <summary>
        /// Nullable: it stays null until a tracking service is present in
        /// TrackingManager_Connected.
        /// </summary>
        public TrackingStatus? Status
        {
            get;
            private set;
        }

        [CommandDependsOn(nameof(Status))]
        public ICommand StopCommand
            => CreateAsyncCommand(async () => await StopActivity().ConfigureAwait(false),
                () => Status is TrackingStatus.Paused or TrackingStatus.Running, false, nameof(StopCommand));

        public ICommand SelectRouteCommand => CreateCommand(ShowRouteSelection, null, nameof(SelectRouteCommand));


        public bool IsFieldTester => AuthService.IsInRole("FieldTester");

        public ICommand ShowFieldTestOptions => CreateAsyncCommand(ShowFieldTestPage, false,
            nameof(ShowFieldTestOptions));

        public FieldTestDto CurrentFieldTest
        {
            get;
            private set;
        }

        public bool IsEquipmentSelectionVisible
        {
            get;
            private set;
        }

        /// <summary>
        /// True only for a field tester with a running or paused activity and a chosen field test.
        /// </summary>
        public bool IsFieldTestActive => IsFieldTester &&
                                         (Status == TrackingStatus.Running || Status == TrackingStatus.Paused) &&
                                         CurrentFieldTest != null;

        /// <summary>
        /// Visible to field testers whenever no activity is running or paused; during an activity
        /// it shows only if a field test is chosen.
        /// </summary>
        public bool ShowFieldTestMenu => IsFieldTester &&
                                         (!(Status == TrackingStatus.Running || Status == TrackingStatus.Paused) ||
                                          CurrentFieldTest != null);

        [CommandDependsOn(nameof(CurrentFieldTest))]
        public ICommand AddFieldTestingNote => CreateCommand(AddNote,
            () => CurrentFieldTest != null,
            nameof(AddFieldTestingNote));

        public ObservableCollection<SensorBase> ActiveSensors { get; }


        private async void ShowRouteSelection()
        {
            // Any existing target route is cleared before the picker opens; the new choice comes
            // back through SelectedRouteChangedMessage to TrackSelected.
            if (!string.IsNullOrEmpty(AppSettings.TargetRouteId))
            {
                AppSettings.TargetRouteId = null;
                TargetRoute = null;
            }

            await Shell.Current.Navigation.PushAsync(new RoutesPage { IsSelection = true });
        }

        private async Task ShowFieldTestPage()
        {
            MessagingCenter.Send(this, CockpitPage.HideEquipmentSelectionMessage);

            // Component types are fetched once and kept in ComponentTypes; later calls, and calls
            // after FieldTestSelected filled it, skip the fetch.
            if (ComponentTypes == null)
            {
                Dialogs.ShowLoading();

                try
                {
                    ComponentTypes = await OfflineCache
                        .GetFromCacheIfOffline(x => x.GetComponentsListAsync(),
                            "GetComponentsListAsync");
                }
                finally
                {
                    Dialogs.HideLoading();
                }
            }

            // During a running or paused activity with a field test chosen, the test page for that
            // field test opens directly; in every other case the selection view opens.
            if (TrackingService.Status is TrackingStatus.Running or TrackingStatus.Paused)
            {
                if (CurrentFieldTest != null)
                {
                    var page = new FieldTestPage();
                    page.ViewModel.Init(CurrentFieldTest, ComponentTypes, false);
                    await Shell.Current.Navigation.PushAsync(page);
                    return;
                }
            }

            await Shell.Current.Navigation.PushAsync(new FieldTestSelectionView(true));
        }


        private async void AddNote()
        {
            // A null view model means the field test was never initialized, for example because
            // loading in the constructor failed.
            if (FieldTestingViewModel == null)
            {
                Snackbar.ShowError("Fieldtest loaded incorrectly. Please restart the App!");
                return;
            }

            // A null component means nothing was selected, so no actions are offered.
            var component = await FieldTestingViewModel.ShowComponentTestSelection("Select Component");
            if (component != null)
            {
                await FieldTestingViewModel.PromptActions(component);
            }
        }

        private async void TrackSelected(object sender, string trackId)
        {
            await LoadTargetRoute(trackId);
        }

        private async Task LoadTargetRoute(string trackId)
        {
            var positions = await RouteService.GetOrderedRoutePointsByRouteId(trackId);
            // A null result from the route service leaves TargetRoute null and skips the debug
            // log.
            TargetRoute = positions?.Select(x => new Position(x.Lat, x.Lng)).ToArray();
            if (TargetRoute != null)
            {
                Logger.LogDebug("Target route loaded " + trackId);
            }
        }

        private async Task OnAddMediaAsync()
        {
            var result = await MediaService.PickOrCaptureMultipleAsync();
            // The activity id is read after the picker returns.
            var activityId = TrackingService.ActivityId;

            // A null or cancelled result ends silently; only a failed result or a missing activity
            // id shows an error.
            if (result == null || result.IsCanceled)
            {
                return;
            }

            if (!result.IsOk || activityId == null)
            {
                Snackbar.ShowError(AppResources.MediaAddError);
            }
            else
            {
                // The third argument is true whenever tracking status is anything other than
                // NotStarted.
                await ActivityMediaService.SaveActivityMedia(activityId, result.Value,
                    TrackingService.Status != TrackingStatus.NotStarted);
                // Media is also attached to a field test component, but only while
                // IsFieldTestActive holds.
                if (IsFieldTestActive)
                {
                    await AddMediaToFieldTest(result);
                }
            }
        }

        private async Task AddMediaToFieldTest(Result<IReadOnlyList<Media>> result)
        {
            if (FieldTestingViewModel == null)
            {
                Snackbar.ShowError("Fieldtest loaded incorrectly. Please restart the App!");
                return;
            }

            var component = await FieldTestingViewModel.ShowComponentTestSelection("Add too");
            if (component != null)
            {
                var added = await FieldTestService.AddMedia(component
                    .ComponentTest.FieldTestId,
                    component.ComponentTest.Id, result.Value);
                if (added != null)
                {
                    // Null entries from the service are filtered out before mapping to DTOs.
                    var media = mapper.Map<FieldTestMediaDto[]>(added.Where(x => x != null));
                    component.Media.AddRange(media);
                    // Both the displayed media collection and the component test's DTO list
                    // receive the new items; the DTO list is replaced by a new list holding old
                    // and new entries.
                    component.ComponentTest.Media = new List<FieldTestMediaDto>(component.ComponentTest.Media.Concat(media));
                }
            }
        }

        private async Task PauseActivity()
        {
            await TrackingService.PauseActivity();
            // Pausing releases the keep-screen-on flag; resuming sets it again.
            DeviceDisplay.KeepScreenOn = false;
            Vibrate();
        }

        private async Task ResumeActivity()
        {
            await TrackingService.ResumeActivity();
            DeviceDisplay.KeepScreenOn = true;
            Vibrate();
        }

        private async Task StartTracking()
        {
            try
            {
                // A false answer aborts the start; an exception while checking is only logged and
                // the start goes on.
                var enabled = await GpsStatusService.PromptGpsEnableAsync();
                if (!enabled)
                {
                    Snackbar.ShowError("Enable GPS to start tracking!");
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to check GPS status");
            }

            // Clears the drawn track even when no equipment is chosen and nothing starts.
            MapModel.Positions.Clear();

            if (CurrentEquipment != null)
            {
                // The background service is started only if it is not connected yet.
                if (!TrackingManager.IsConnected)
                {
                    TrackingManager.StartService();
                }

                // Sport type and equipment id are set on the tracking service before StartActivity
                // is called.
                TrackingService.SportType = CurrentEquipment.SportType;
                TrackingService.EquipmentId = CurrentEquipment.Id;
                await TrackingService.StartActivity();
                Vibrate();

                DeviceDisplay.KeepScreenOn = true;
            }
            else
            {
                // Without equipment, the user is asked whether to open the equipment selection.
                if (await Dialogs.ConfirmAsync(AppResources.CockpitPromptEquipmentSelectionMessage, string.Empty,
                        AppResources.CommonYes, AppResources.CommonNo))
                {
                    ToggleEquipmentSelectionDialog();
                }
            }
        }

        private async Task StopActivity()
        {
            Vibrate();

            IsEquipmentSelectionVisible = true;

            // The activity and its positions are loaded before any dialog, so the prompts below
            // can depend on how many points were recorded.
            var activityId = TrackingService.ActivityId;
            var da = await DataAccess.Instance;
            var activity = await da.GetActivityByIdAsync(activityId);

            // Shared teardown: stops tracking, clears the field test locally and in app state,
            // releases the screen, clears the map and stops the service.
            async Task Stop()
            {
                await TrackingService.StopActivity();
                CurrentFieldTest = null;
                AppStateService.SetFieldTest(null);
                DeviceDisplay.KeepScreenOn = false;
                MapModel.Positions.Clear();
                TrackingManager.StopService();
            }

            async Task Delete()
            {
                await Stop();
                var dataAccess = await DataAccess.Instance;
                await dataAccess.DeleteActivity(activity.Id);
            }

            async Task Finish()
            {
                await Stop();
                await Shell.Current.GoToAsync($"//cockpit/finish?activityId={activity.Id}");
            }

            activity.Positions = await da.GetActivityPositions(activityId);

            // With at most one position, for example 1, the user chooses between stopping and
            // continuing; stopping resets the target route and deletes the activity.
            if (activity?.Positions.Count() <= 1)
            {
                if (await Dialogs.ConfirmAsync(AppResources.CockpitPromptNoDataMessage, string.Empty,
                        AppResources.CockpitPromptNoDataStop, AppResources.CockpitPromptNoDataContinue))
                {
                    ResetTargetTrack();
                    await Delete();
                }
            }
            else if (await Dialogs.ConfirmAsync(AppResources.CockpitPromptCompleteActivityMessage, string.Empty,
                         AppResources.CommonYes, AppResources.CommonNo))
            {
                // Fewer than 20 points, for example 15, triggers an extra prompt on keeping the
                // activity; 20 or more goes straight to stopping.
                if (activity.Positions.Count() < 20)
                {
                    var keepActivity = await Dialogs.ConfirmAsync(AppResources.CockpitPromptFewDataPointsMessage,
                        string.Empty, AppResources.CommonYes,
                        AppResources.CommonNo);

                    await TrackingService.StopActivity();

                    if (!keepActivity)
                    {
                        // Declining deletes the activity and returns before ResetTargetTrack and
                        // Finish run.
                        await Delete();
                        return;
                    }
                }
                else
                {
                    await TrackingService.StopActivity();
                }

                // A kept activity clears the target route, then navigates to the finish page with
                // the activity id.
                ResetTargetTrack();
                await Finish();
            }
        }

        public override Task OnDisappearingAsync(CancellationToken arg)
        {
            // With no activity in progress the service is stopped; otherwise it is only unbound,
            // so a running or paused activity is not stopped here.
            if (TrackingService?.Status == TrackingStatus.NotStarted)
            {
                TrackingManager.StopService();
            }
            else
            {
                TrackingManager.Unbind();
            }

            // The sensor subscription is released here; OnAppearingAsync creates a new one.
            activeSensorsSubscription?.Dispose();
            return base.OnDisappearingAsync(arg);
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);
            // Key figures are reset to defaults only when nothing is being tracked, so a running
            // activity keeps its last values.
            if (Status is null or TrackingStatus.NotStarted)
            {
                LastKeyFigure = KeyfigureData.CreateDefault();
            }

            // Syncs ActiveSensors with each emitted list: new sensors are added, then missing ones
            // removed. For example {A,B} with new list {B,C} adds C, removes A, and ends as {B,C}.
            activeSensorsSubscription = SensorService.ConnectedSensors.Subscribe(newActiveSensors =>
            {
                foreach (var sensor in newActiveSensors)
                {
                    if (!ActiveSensors.Contains(sensor))
                    {
                        ActiveSensors.Add(sensor);
                    }
                }

                // ToList takes a copy first, because removing from ActiveSensors while enumerating
                // it would throw.
                var toRemoveFromGui = ActiveSensors.Where(sensor => !newActiveSensors.Contains(sensor)).ToList();
                foreach (var sensor in toRemoveFromGui)
                {
                    ActiveSensors.Remove(sensor);
                }
            });
        }

        protected override async Task OnFirstAppearance()
        {
            try
            {
                // The energy prompt appears only while optimizations are not ignored and the user
                // has not chosen Ignore earlier.
                if (!AppSettings.HasPromptEnergyOptimizations && !batteryService.CheckIsIgnoringBatteryOptimizations())
                {
                    if (await Dialogs.ConfirmAsync(AppResources.Common_EnergyRestriction_Detail,
                            AppResources.Common_EnergyRestriction, AppResources.Common_Ok,
                            AppResources.Common_Ignore))
                    {
                        // Choosing Ok opens the settings without setting the flag, so the prompt
                        // can appear again next time if restrictions remain.
                        batteryService.StartSetting();
                    }
                    else
                    {
                        AppSettings.HasPromptEnergyOptimizations = true;
                    }
                }

                // Failures of the battery check or the GPS prompt are logged and not shown to the
                // user.
                await GpsStatusService.PromptGpsEnableAsync();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Failed to check GPS status");
            }
        }

        private void ResetTargetTrack()
        {
            AppSettings.TargetRouteId = null;
            TargetRoute = null;
        }

        private void EquipmentSelected(EquipmentSportTypeSelectionViewModel x, EquipmentSelectionModel newEquipment)
        {
            // Hides the selection panel and passes the new sport type to the toolbar.
            MessagingCenter.Send(this, CockpitPage.HideEquipmentSelectionMessage);
            MessagingCenter.Send(this, "UpdateToolbarItemsMessage", newEquipment.SportType);
            CurrentEquipment = newEquipment;
            // Choosing equipment clears any active field test, both here and in app state.
            CurrentFieldTest = null;
            AppStateService.SetFieldTest(null);
            EquipmentService.SelectEquipment(newEquipment);
        }

        private void FieldTestSelected(FieldTestSelectionViewModel vm, FieldTestSelectionMessageData message)
        {
            // A message missing equipment or field test is ignored without changing state.
            if (message?.Equipment == null || message.FieldTest == null)
            {
                return;
            }

            CurrentEquipment = message.Equipment;
            // Storing the component types here lets ShowFieldTestPage skip its fetch.
            ComponentTypes = message.FieldTest.ComponentTypes;

            CurrentFieldTest = message.FieldTest.FieldTest;
            AppStateService.SetFieldTest(CurrentFieldTest);
            Snackbar.ShowInfo($"Fieldtest '{message.FieldTest.FieldTest.Name}' is now active!");
            MessagingCenter.Send(this, "UpdateToolbarItemsMessage", message.Equipment.SportType);
            EquipmentService.SelectEquipment(CurrentEquipment);
            // Initializes the field-testing view model that notes and media actions use.
            InitFieldTest(message.FieldTest.FieldTest, message.FieldTest.ComponentTypes);
        }

        public List<ComponentTypeDto> ComponentTypes
        {
            get;
            private set;
        }

        private void ToggleEquipmentSelectionDialog()
        {
            // Equipment cannot be changed while an activity is running or paused; an error
            // snackbar is shown instead.
            if (TrackingService.Status == TrackingStatus.Running || TrackingService.Status == TrackingStatus.Paused)
            {
                Snackbar.ShowError(AppResources.CockpitEquipmentSelectionRunningActivityError);
            }
            else
            {
                MessagingCenter.Send(this, "ToggleEquipmentSelection");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the tracking subscriptions are disposed here; the sensor subscription is
                // handled in OnDisappearingAsync.
                posSub?.Dispose();
                statusSub?.Dispose();
                keyfigureSub?.Dispose();
            }

            base.Dispose(disposing);
        }

        private static void Vibrate()
        {
            try
            {
                // Vibrates for 250 ms; any exception is swallowed, so missing hardware never
                // breaks the calling command.
                Vibration.Vibrate(250);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Feature not supported on device
            }
            catch (Exception ex)
            {
                // Other error has occurred.
            }
        }

        private async void TrackingManager_Connected()
        {
            var tracking = TrackingService;
            if (tracking != null)
            {
                // Status is read once before subscribing, so commands have a value before the
                // first change event arrives.
                Status = tracking.Status;
                // Status and key-figure updates are posted to the SynchronizationContext current
                // when this method runs; positions use UIThreadScheduler.
                statusSub = tracking.StatusChangedObservable
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => { Status = x.Status; });
                posSub = tracking.PositionObservable
                    .ObserveOn(UIThreadScheduler)
                    .Subscribe(x => { MapModel.Positions.Add(x); });
                keyfigureSub = tracking.KeyfigureObservable
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => { LastKeyFigure = x; });

                // If nothing is tracking yet, a saved activity is restored; on success the target
                // route is reloaded, the service restarted and the screen kept on.
                if (tracking.Status == TrackingStatus.NotStarted)
                {
                    if (await tracking.RestoreState())
                    {
                        if (AppSettings.TargetRouteId != null)
                        {
                            await LoadTargetRoute(AppSettings.TargetRouteId);
                        }

                        TrackingManager.StartService();
                        DeviceDisplay.KeepScreenOn = true;
                    }
                }
            }
        }
    }
}
