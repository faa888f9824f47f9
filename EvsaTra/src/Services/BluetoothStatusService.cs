/*
 * Makes sure Bluetooth is switched on before sensor features are used. If the adapter is neither
 * PoweredOn nor Unknown, a German dialog is shown on the main thread. It is a confirm prompt when
 * the app can switch the adapter or open settings, and a plain alert otherwise. On confirmation
 * the adapter is switched on directly when possible, or the settings are opened instead. After a
 * 500 ms pause, the method returns whether the adapter now reports PoweredOn.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.BluetoothLE;
using EvsaTra.Sensors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Services
{
    /// <summary>
    /// The bluetooth status service.
    /// </summary>
    public class BluetoothStatusService : IBluetoothStatusService
    {
        private readonly IAdapter adapter;
        private readonly IUserDialogs userDialogs;

        /// <summary>
        /// Initializes a new instance of the <see cref="BluetoothStatusService"/> class.
        /// </summary>
        /// <param name="adapter">
        /// The adapter.
        /// </param>
        /// <param name="userDialogs">
        /// The user dialogs.
        /// </param>
        [Preserve]
        public BluetoothStatusService(IAdapter adapter, IUserDialogs userDialogs)
        {
            this.adapter = adapter;
            this.userDialogs = userDialogs;
        }
        
        /// <inheritdoc />
        public async Task<bool> PromptEnableBluetoothAsync()
        {
            // Unknown is treated like PoweredOn, so no prompt appears when the status cannot be
            // determined.
            if (this.adapter.Status == AdapterStatus.PoweredOn || this.adapter.Status == AdapterStatus.Unknown)
            {
                return true;
            }

            var canControlAdapterState = this.adapter.CanControlAdapterState();
            var canOpenSettings = this.adapter.CanOpenSettings();

            var title = "Bluetooth ist ausgeschaltet";
            var message = "Zur Nutzung der Sensor-Features muss die Bluetooth-Funktion des Geräts aktiv sein!";

            var ok = false;
            // The awaited main-thread call finishes only after the dialog closes, so ok holds the
            // user's answer below.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                if (canControlAdapterState || canOpenSettings)
                {
                    message += " Möchten Sie Bluetooth aktivieren?";
                    ok = await userDialogs.ConfirmAsync(message, title, "OK", "Abbrechen");
                }
                else
                {
                    await userDialogs.AlertAsync(message, title, "OK");
                }
            });

            if (ok)
            {
                // Switching the adapter directly is preferred; the settings screen is used only
                // when that is not possible.
                if (canControlAdapterState)
                {
                    this.adapter.SetAdapterState(true);
                }
                else if (canOpenSettings)
                {
                    this.adapter.OpenSettings();
                }
            }

            // Gives the adapter a short time to change state; the result reflects only the status
            // after this wait, so after opening settings it can still be false.
            await Task.Delay(TimeSpan.FromMilliseconds(500));

            return this.adapter.Status == AdapterStatus.PoweredOn;
        }
    }
}
