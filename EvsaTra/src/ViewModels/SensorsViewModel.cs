/*
 * Lists the sensors found by IEvsaTraSensorService in two fixed groups, native and Bluetooth LE,
 * and turns a user's activation toggle into service calls. RefreshAsync prompts to enable
 * Bluetooth, cancels any running scan and subscribes to the service's results. Each result
 * replaces the sensors collection, whose CollectionChanged handler hooks or unhooks the sensors'
 * PropertyChanged. UpdateSensorGroupings then brings both groups in line with that collection.
 * Developers, and users in debug mode, also get an action sheet to connect or disconnect an
 * activated sensor. The scan is cancelled when the page disappears.
 */
using ZiP.App.Mvvm.Utils.ObservableCollection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Sensors;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.ViewModels;

public class SensorsViewModel : EvsaTraViewModelBase
{
    private readonly IBluetoothStatusService bluetoothStatusService;

    private readonly IEvsaTraSensorService evsaTraSensorService;

    private readonly IUserDialogs userDialogs;

    /// <summary>
    /// Master list of found sensors; the groupings are derived from it and never edited directly by
    /// the view.
    /// </summary>
    private readonly ObservableCollection<SensorBase> sensors
        = new ();

    /// <summary>
    /// Cancels the scan of the most recent refresh; it is replaced on each RefreshAsync and is null
    /// before the first one.
    /// </summary>
    private CancellationTokenSource scanCts;

    private List<Grouping<SensorConnectionType, SensorBase>> sensorGroupings;

    private bool isScanning;

    [Preserve]
    public SensorsViewModel(
        [NotNull] IBluetoothStatusService bluetoothStatusService,
        [NotNull] IUserDialogs userDialogs,
        [NotNull] IEvsaTraSensorService evsaTraSensorService,
        ILoggerFactory loggerFactory)
        : base(loggerFactory)
    {
        this.bluetoothStatusService = bluetoothStatusService ?? throw new ArgumentNullException(nameof(bluetoothStatusService));

        this.userDialogs = userDialogs ?? throw new ArgumentNullException(nameof(userDialogs));

        this.evsaTraSensorService =
            evsaTraSensorService ?? throw new ArgumentNullException(nameof(evsaTraSensorService));

        // Exactly two groups are created once and then only edited in place. UpdateSensors looks
        // them up with First, which throws for a connection type that has no group here.
        this.SensorGroupings = new List<Grouping<SensorConnectionType, SensorBase>>
        {
            new (SensorConnectionType.Native, new List<SensorBase>()),
            new (SensorConnectionType.BluetoothLe, new List<SensorBase>())
        };

        // subscribe for added or removed sensor items
        this.sensors.CollectionChanged += this.SensorsCollectionChanged;
    }

    public List<Grouping<SensorConnectionType, SensorBase>> SensorGroupings
    {
        get => this.sensorGroupings;
        private set
        {
            if (Equals(this.SensorGroupings, value))
            {
                return;
            }

            this.sensorGroupings = value;
            this.RaisePropertyChanged(nameof(SensorGroupings));
        }
    }

    public bool IsScanning
    {
        get => this.isScanning;
        set
        {
            if (this.isScanning == value)
            {
                return;
            }

            this.isScanning = value;
            this.RaisePropertyChanged(nameof(IsScanning));
        }
    }

    [CommandDependsOn(nameof(IsScanning))]
    public ICommand RefreshCommand => this.CreateAsyncCommand(this.RefreshAsync);

    /// <summary>
    /// The command can run only with a non-null sensor as its parameter.
    /// </summary>
    public ICommand OpenOptionsCommand => this.CreateAsyncCommand<SensorBase>(
        this.OpenOptionsAsync,
        x => x != null);

    public ICommand OpenSensorDataCommand => this.CreateCommand(async () =>
    {
        // The leading "//" makes this an absolute shell route, so it resets the navigation stack
        // instead of pushing onto the current page.
        await Shell.Current.GoToAsync(@"//settings/sensors/data");
    });

    /// <summary>
    /// Any change on any sensor re-raises SensorGroupings. The groupings list itself is the same
    /// object, so the setter would not notify, and the bound list would not redraw on its own.
    /// </summary>
    private void SensorPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        var item = sender as SensorBase;

        this.RaisePropertyChanged(nameof(this.SensorGroupings));

        // Only IsActivated drives the service. For example, a user toggling a sensor on sets it to
        // true, which calls ActivateSensor for that sensor.
        if (args.PropertyName == nameof(SensorBase.IsActivated) && item != null)
        {
            if (item.IsActivated)
            {
                this.evsaTraSensorService.ActivateSensor(item);
            }
            else
            {
                this.evsaTraSensorService.DeactivateSensor(item);
            }
        }
    }

    /// <summary>
    /// A null sequence throws, while null entries inside it are skipped.
    /// </summary>
    private void AddHandlers([NotNull] IEnumerable<SensorBase> items)
    {
        if (items == null)
        {
            throw new ArgumentNullException(nameof(items));
        }

        foreach (var item in items)
        {
            if (item != null)
            {
                item.PropertyChanged += this.SensorPropertyChanged;
            }
        }
    }

    private void RemoveHandlers([NotNull] IEnumerable<SensorBase> items)
    {
        if (items == null)
        {
            throw new ArgumentNullException(nameof(items));
        }

        foreach (var item in items)
        {
            if (item != null)
            {
                item.PropertyChanged -= this.SensorPropertyChanged;
            }
        }
    }

    private void SensorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // OfType drops nulls and non-SensorBase entries, so the handlers below only ever see
        // sensors.
        var newItems = e.NewItems?.OfType<SensorBase>();
        var oldItems = e.OldItems?.OfType<SensorBase>();

        // Replace takes both branches: the new item is hooked here and the old one unhooked below.
        if (e.Action == NotifyCollectionChangedAction.Add
            || e.Action == NotifyCollectionChangedAction.Replace)
        {
            if (newItems != null)
            {
                this.AddHandlers(newItems);
            }
        }

        if (e.Action == NotifyCollectionChangedAction.Remove
            || e.Action == NotifyCollectionChangedAction.Reset
            || e.Action == NotifyCollectionChangedAction.Replace)
        {
            if (oldItems != null)
            {
                this.RemoveHandlers(oldItems);
            }
        }
    }

    public override async Task OnAppearingAsync(CancellationToken arg)
    {
        await base.OnAppearingAsync(arg);
        // Every appearance starts a fresh scan, so the list is rebuilt each time the page is
        // shown.
        await this.RefreshAsync();
    }

    public override async Task OnDisappearingAsync(CancellationToken arg)
    {
        await base.OnDisappearingAsync(arg);
        this.StopBleScan();
    }

    private async Task DisconnectSensorAsync([NotNull] SensorBase sensorBase)
    {
        if (sensorBase == null)
        {
            throw new ArgumentNullException(nameof(sensorBase));
        }

        try
        {
            // Service failures are logged as warnings and not rethrown, so the action sheet flow
            // ends quietly.
            await this.evsaTraSensorService.DisconnectAsync(sensorBase);
        }
        catch (Exception e)
        {
            this.Logger.LogWarning(e, $"Error disconnecting and unsubscribing from sensor {sensorBase.Name} ");
        }
    }

    private async Task ConnectSensorAsync(SensorBase sensorBase)
    {
        try
        {
            await this.evsaTraSensorService.ConnectAsync(sensorBase);
        }
        catch (Exception e)
        {
            this.Logger.LogWarning(e, $"Error connecting and subscribing to sensor {sensorBase.Name} ");
        }
    }

    /// <summary>
    /// This is re-evaluated on each read, so a role change takes effect the next time the options
    /// are opened.
    /// </summary>
    public bool IsDeveloper => this.AuthService.IsInRole("Developer");

    /// <summary>
    /// Buttons are offered only for an activated sensor when debug mode or the developer role is
    /// on, and then exactly one of them, picked by IsConnected. For an activated, connected sensor
    /// opened by a developer, the sheet shows Disconnect plus Cancel. With no buttons, no sheet
    /// appears at all.
    /// </summary>
    private async Task OpenOptionsAsync(SensorBase sensorBase)
    {
        var cancel = AppResources.CommonCancel;
        var connectDebug = AppResources.SensorsConnect;
        var disconnectDebug = AppResources.SensorsDisconnect;

        var buttons = new List<string>();

        if (sensorBase.IsActivated)
        {
            if (this.IsDebugModeEnabled || this.IsDeveloper)
            {
                var isConnected = sensorBase.IsConnected;
                if (isConnected)
                {
                    buttons.Add(disconnectDebug);
                }

                if (!isConnected)
                {
                    buttons.Add(connectDebug);
                }
            }
        }

        if (buttons.Any())
        {
            var action = await this.userDialogs.ActionSheetAsync(
                sensorBase.Name,
                cancel,
                null,
                CancellationToken.None,
                buttons.ToArray());

            // The permission is checked again after the sheet closes. Any answer other than the
            // two action labels, such as Cancel, does nothing.
            if (this.IsDebugModeEnabled || this.AuthService.IsInRole("Developer"))
            {
                if (action == connectDebug)
                {
                    await this.ConnectSensorAsync(sensorBase);
                }
                else if (action == disconnectDebug)
                {
                    await this.DisconnectSensorAsync(sensorBase);
                }
            }
        }
    }

    private async Task RefreshAsync()
    {
        await this.bluetoothStatusService.PromptEnableBluetoothAsync();
        // The previous scan is cancelled before scanCts is replaced, so an older result stream
        // cannot keep overwriting the list.
        this.StopBleScan();

        try
        {
            // Clear raises Reset without the old items, so their handlers are removed here.
            this.RemoveHandlers(this.sensors);
            this.sensors.Clear();
            this.scanCts = new CancellationTokenSource();

            (await this.evsaTraSensorService.RefreshSensors(this.scanCts.Token))
                .Subscribe(foundSensors =>
                {
                    // Each emission is treated as a full snapshot: the old sensors are unhooked
                    // and cleared, then the found ones are added, and each Add hooks its handler.
                    this.RemoveHandlers(this.sensors);
                    this.sensors.Clear();

                    foreach (var sensor in foundSensors)
                    {
                        this.sensors.Add(sensor);
                    }

                    this.UpdateSensorGroupings();
                });
        }
        catch (Exception e)
        {
            // Only failures while starting the refresh land here; items arriving later through the
            // subscription are not inside this try block.
            this.Logger.LogWarning(e, $"Error requesting connected and paired ble devices!");
        }
    }

    private void StopBleScan()
    {
        // Cancelling is a no-op before the first refresh, when scanCts is still null.
        this.scanCts?.Cancel();
    }

    private void UpdateSensorGroupings()
    {
        this.UpdateSensors(SensorConnectionType.BluetoothLe);
        this.UpdateSensors(SensorConnectionType.Native);
    }

    /// <summary>
    /// Syncs one group with the master list. If the group holds A and B and the sensors of that
    /// type are now B and C, C is appended and A removed, giving B then C.
    /// </summary>
    private void UpdateSensors(SensorConnectionType connectionType)
    {
        var sourceItems = this.sensors.Where(x => x.ConnectionType == connectionType).ToList();

        var grouping = this.SensorGroupings.First(
            x => x.Key == connectionType);

        // add sensor items where missing
        foreach (var sensor in sourceItems.Where(
                     sensor => !grouping.Contains(sensor)))
        {
            grouping.Add(sensor);
        }

        // remove sensor items where obsolete
        foreach (var sensorBase in grouping
                     .Where(sensorBase => !this.sensors.Contains(sensorBase))
                     .ToList())
        {
            grouping.Remove(sensorBase);
        }
    }
}
