/*
 * Turns the live stream of EvsaTraSensorData from IEvsaTraSensorService into labelled groups of
 * rows for a sensor data page. OnAppearingAsync subscribes, observing on the UI scheduler, and
 * OnDisappearingAsync or Dispose ends the subscription. Each non-null message is rebuilt from
 * scratch into a new SensorValueGroupings list with one group per sensor kind present, so the page
 * always shows only the latest message. GoBackCommand closes the page by popping the modal stack.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using EvsaTra.Core.Annotations;
using EvsaTra.Sensors;
using EvsaTra.Sensors.Measurements;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms;

namespace EvsaTra.ViewModels;

public class SensorDataViewModel : EvsaTraViewModelBase
{
    /// <summary>
    /// This is the only constructor dependency the class stores; the subscription is taken from its
    /// WhenSensorDataReceived stream.
    /// </summary>
    private readonly IEvsaTraSensorService evsaTraSensorService;

    /// <summary>
    /// Holds the subscription between appearing and disappearing; it is null until the first
    /// OnAppearingAsync.
    /// </summary>
    private IDisposable evsaTraSensorDataSubscription;

    private Dictionary<string, object> data;

    private List<SensorValueGrouping> sensorValueGroupings;

    [Preserve]
    public SensorDataViewModel(
        IEvsaTraSensorService evsaTraSensorService,
        ILoggerFactory loggerFactory,
        IMessagingCenter messagingCenter,
        SynchronizationContextScheduler synchronizationContextScheduler)
        : base(loggerFactory)
    {
        this.evsaTraSensorService = evsaTraSensorService;
    }

    public Dictionary<string, object> Data
    {
        get => this.data;
        set
        {
            // Dictionary does not override Equals, so this is a reference comparison: a new
            // dictionary with the same content still notifies.
            if (Equals(this.Data, value))
            {
                return;
            }

            this.data = value;
            this.RaisePropertyChanged(nameof(Data));
        }
    }

    public List<SensorValueGrouping> SensorValueGroupings
    {
        get => this.sensorValueGroupings;
        set
        {
            // List compares by reference here, so every freshly built list from
            // OnSensorDataReceived counts as a change and raises PropertyChanged.
            if (Equals(this.SensorValueGroupings, value))
            {
                return;
            }

            this.sensorValueGroupings = value;
            this.RaisePropertyChanged(nameof(SensorValueGroupings));
        }
    }

    public ICommand GoBackCommand => this.CreateAsyncCommand(this.OnGoBack);

    private async Task OnGoBack()
    {
        // close modal
        await Shell.Current.Navigation.PopModalAsync();
    }

    public override async Task OnAppearingAsync(CancellationToken arg)
    {
        await base.OnAppearingAsync(arg);
        // Clearing on entry makes sure no stale value from a previous visit is bound before new
        // data arrives.
        this.Data = null;

        // ObserveOn moves OnSensorDataReceived, and the PropertyChanged it raises, onto the UI
        // scheduler, whatever thread the sensor service emits on.
        this.evsaTraSensorDataSubscription = this.evsaTraSensorService.WhenSensorDataReceived
            .ObserveOn(UIThreadScheduler)
            .Subscribe(this.OnSensorDataReceived);
    }

    public override async Task OnDisappearingAsync(CancellationToken arg)
    {
        await base.OnDisappearingAsync(arg);

        // The null-conditional covers a disappear that comes before any appear. Disposing stops
        // further messages, while the last groupings stay in place.
        this.evsaTraSensorDataSubscription?.Dispose();
        this.Data = null;
    }

    private void OnSensorDataReceived(EvsaTraSensorData evsaTraSensorData)
    {
        // A null message is ignored, so the previously shown groupings stay on screen.
        if (evsaTraSensorData != null)
        {
            // Groups are added in a fixed order: native pedometer, ambient temperature, near-body
            // temperature, heart rate, cycling and running. A kind missing from the message yields
            // no group, so a message carrying only a heart-rate reading produces one group with
            // three rows.
            var sensorValueGroupings = new List<SensorValueGrouping>();

            if (evsaTraSensorData.NativePedometer != null)
            {
                // Values are passed through unconverted; SensorValue receives each raw property
                // together with its label.
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Cumulative Steps",
                        evsaTraSensorData.NativePedometer?.CumulativeSteps),
                    new (
                        "Steps",
                        evsaTraSensorData.NativePedometer?.Steps),
                    new (
                        "Duration Seconds",
                        evsaTraSensorData.NativePedometer?.DurationSeconds),
                    new (
                        "Timestamp",
                        evsaTraSensorData.NativePedometer?.Timestamp)
                };

                var sensorValueGrouping = new SensorValueGrouping("Native Step Counter", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            if (evsaTraSensorData.BleAmbientTemperature != null)
            {
                // Celsius and Fahrenheit are both read from the measurement rather than converted
                // here.
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Temperature °C",
                        evsaTraSensorData.BleAmbientTemperature?.Celsius),
                    new (
                        "Temperature °F",
                        evsaTraSensorData.BleAmbientTemperature?.Fahrenheit),
                    new (
                        "Timestamp",
                        evsaTraSensorData.BleAmbientTemperature?.Timestamp)
                };

                var sensorValueGrouping = new SensorValueGrouping("BLE Ambient Temperature Measurement", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            if (evsaTraSensorData.BleNearBodyTemperature != null)
            {
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Temperature °C",
                        evsaTraSensorData.BleNearBodyTemperature?.Celsius),
                    new (
                        "Temperature °F",
                        evsaTraSensorData.BleNearBodyTemperature?.Fahrenheit),
                    new (
                        "Timestamp",
                        evsaTraSensorData.BleNearBodyTemperature?.Timestamp)
                };

                var sensorValueGrouping =
                    new SensorValueGrouping("BLE Near Body Temperature Measurement", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            if (evsaTraSensorData.BleHeartRate != null)
            {
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Beats Per Minute",
                        evsaTraSensorData.BleHeartRate?.BeatsPerMinute),
                    new (
                        "Energy Consumption kJ",
                        evsaTraSensorData.BleHeartRate?.EnergyConsumptionKj),
                    new (
                        "Timestamp",
                        evsaTraSensorData.BleHeartRate?.Timestamp)
                };

                var sensorValueGrouping =
                    new SensorValueGrouping("BLE Heart Rate Measurement", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            if (evsaTraSensorData.BleCyclingSpeedAndCadence != null)
            {
                // The event-time rows are raw values in 1/1024-second units, as the BLE cycling
                // speed and cadence format defines, so 2048 stands for two seconds.
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Cumulative Wheel Revolutions",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.CumulativeWheelRevolutions),
                    new (
                        "Wheel Revolutions Per Minute",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.WheelRpm),
                    new (
                        "Wheel Event Time Seconds X1024",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.WheelEventTimeSecondsX1024),
                    new (
                        "Wheel Duration Seconds",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.WheelDurationSeconds),
                    new (
                        "Cumulative Crank Revolutions",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.CumulativeCrankRevolutions),
                    new (
                        "Crank Revolutions Per Minute",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.CrankRpm),
                    new (
                        "Crank Event Time Seconds X1024",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.CrankEventTimeSecondsX1024),
                    new (
                        "Crank Duration Seconds",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.CrankDurationSeconds),
                    new (
                        "Timestamp",
                        evsaTraSensorData.BleCyclingSpeedAndCadence?.Timestamp)
                };

                var sensorValueGrouping =
                    new SensorValueGrouping("BLE CSC Measurement", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            if (evsaTraSensorData.BleRunningSpeedAndCadence != null)
            {
                // Five rows: speed, cadence, stride length, total distance and timestamp, each
                // taken from the running measurement as is.
                var sensorValues = new List<SensorValue>
                {
                    new (
                        "Speed Meters Per Second",
                        evsaTraSensorData.BleRunningSpeedAndCadence?.SpeedMetersPerSecond),
                    new (
                        "Cadence",
                        evsaTraSensorData.BleRunningSpeedAndCadence?.Cadence),
                    new (
                        "Stride Length Meters",
                        evsaTraSensorData.BleRunningSpeedAndCadence?.StrideLengthMeters),
                    new (
                        "Total Distance Meters",
                        evsaTraSensorData.BleRunningSpeedAndCadence?.TotalDistanceMeters),
                    new (
                        "Timestamp",
                        evsaTraSensorData.BleRunningSpeedAndCadence?.Timestamp)
                };

                var sensorValueGrouping =
                    new SensorValueGrouping("BLE RSC Measurement", sensorValues);
                sensorValueGroupings.Add(sensorValueGrouping);
            }

            // Assigning a new list every time means every non-null message rebinds the whole view,
            // even when the values are unchanged.
            this.SensorValueGroupings = sensorValueGroupings;
        }
    }

    /// <summary>
    /// Dispose also drops the subscription, for the case where the page is torn down without
    /// OnDisappearingAsync running.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        if (disposing)
        {
            this.evsaTraSensorDataSubscription?.Dispose();
            this.Data = null;
        }
    }
}
