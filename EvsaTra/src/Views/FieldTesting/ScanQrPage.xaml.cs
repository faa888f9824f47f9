/*
 * Lets the user find and join a field test by a short code, either scanned from a QR code by the
 * ZXing camera view or typed into the manual entry box. Both inputs go to HandleResult, which
 * keeps the last path segment and looks the test up through the client. It then asks the user to
 * confirm, joins the test, closes the modal and raises Picked with the test it found. The
 * constructor configures the scanner and subscribes to its results, and OnDisappearing stops
 * scanning and turns the torch off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using EvsaTra.Api;
using EvsaTra.Common;
using EvsaTra.Core.Annotations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace EvsaTra.Views.FieldTesting {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanQrPage : ContentPage {
        private readonly IEvsaTraClient client;
        private readonly IUserDialogs userDialog;
        /// <summary>
        /// Backing field for IsFlashLightOn, re-read from zxing.IsTorchOn after each toggle.
        /// </summary>
        private bool isFlashlightOn;
        public event EventHandler<ScanQrPageEventArgs> Picked;

        public ScanQrPage(IEvsaTraClient client, IUserDialogs userDialog) {
            this.client = client;
            this.userDialog = userDialog;
            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            IsFlashLightOn = zxing.IsTorchOn;
            zxing.IsScanning = true;
            zxing.IsAnalyzing = true;
            zxing.Options = new MobileBarcodeScanningOptions();
            // Milliseconds to wait between analyzed frames.
            zxing.Options.DelayBetweenAnalyzingFrames = 250;
            zxing.Options.PossibleFormats = new List<BarcodeFormat> {
                BarcodeFormat.QR_CODE
            };
            // Picks the camera resolution whose aspect ratio is closest to the screen's, breaking
            // ties by height difference. On a portrait 1080x1920 display, targetHeight is 1080 and
            // targetRatio is 1920/1080 ≈ 1.78, so a 1920x1080 resolution scores 0 on both keys. An
            // empty list yields null.
            zxing.Options.CameraResolutionSelector = availableResolutions => {
                double targetHeight = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape
                    ? DeviceDisplay.MainDisplayInfo.Height
                    : DeviceDisplay.MainDisplayInfo.Width;
                double targetWidth = DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape
                    ? DeviceDisplay.MainDisplayInfo.Width
                    : DeviceDisplay.MainDisplayInfo.Height;
                double targetRatio = targetWidth / targetHeight;
                return (from r in availableResolutions
                        let aspectRatio = r.Width / (double)r.Height
                        let aspectRatioDiff = Math.Abs(aspectRatio - targetRatio)
                        let heightDiff = Math.Abs(r.Height - targetHeight)
                        orderby aspectRatioDiff, heightDiff
                        select r)
                    .FirstOrDefault();
            };

            zxing.OnScanResult += ZXingScannerView_OnScanResult;
        }

        public bool IsFlashLightOn {
            get => isFlashlightOn;
            set {
                // PropertyChanged is raised only when the value actually changes.
                if (isFlashlightOn == value) return;
                isFlashlightOn = value;
                OnPropertyChanged(nameof(IsFlashLightOn));
            }
        }

        private async void CancelButton_Clicked(object sender, EventArgs e) {
            await Navigation.PopModalAsync();
        }

        private void FlashlightButton_Clicked(object sender, EventArgs e) {
            zxing.ToggleTorch();
            IsFlashLightOn = zxing.IsTorchOn;
        }

        private async void Entry_OnCompleted(object sender, EventArgs e) {
            await HandleResult(ManualEntry.Text);
        }


        private void ZXingScannerView_OnScanResult(Result result) {
            // The scan callback is marshalled to the main thread before it touches the view or
            // shows dialogs.
            Device.InvokeOnMainThreadAsync(async () => {
                try {
                    // Generate a standard vibration of 250ms
                    Vibration.Vibrate(250);
                }
                catch (Exception) {
                    // Couldn't vibrate
                }

                // Analysis is paused while the result is handled, so the same code is not picked
                // up again under the open dialogs. It resumes after HandleResult returns.
                zxing.IsAnalyzing = false;
                await HandleResult(result.Text);
                ManualEntry.Text = result.Text;
                zxing.IsAnalyzing = true;
            });
        }

        public async Task HandleResult([NotNull] string result) {
            if (result == null) throw new ArgumentNullException(nameof(result));

            // Only the text after the last slash is kept, so "a/b/AB12" becomes "AB12", and text
            // without a slash is kept whole.
            result = result.Split("/").Last();
            // The length check uses the trimmed text and needs exactly four characters.
            if (result.Trim().Length != 4) {
                userDialog.ShowError("The scanned code is not supported!");
                return;
            }

            try {
                userDialog.ShowLoading("Searching for test...");
                // Because of ConfigureAwait(false), the code after this call may run off the UI
                // thread. That is why the navigation below is wrapped in InvokeOnMainThreadAsync.
                FieldTestDto? fieldTest = await client.GetFieldTestByShortIdAsync(result).ConfigureAwait(false);

                if (fieldTest == null) {
                    userDialog.ShowError("No Test found with code: " + result);
                    return;
                }

                bool join = await userDialog.ConfirmAsync(
                    $"Continue with  {fieldTest.Name} {fieldTest.ModelYear} {fieldTest.Manufacturer} {fieldTest.Model}?",
                    okText: "Yes",
                    cancelText: "No");

                if (join) {
                    if (await client.JoinFieldTest(fieldTest.Id)) {
                        userDialog.ShowSuccess("Successfully joined test!");
                        // The modal is popped first, and Picked is raised afterwards with the
                        // joined test.
                        await Device.InvokeOnMainThreadAsync(async () => {
                            await Shell.Current.Navigation.PopModalAsync();
                            OnPicked(new ScanQrPageEventArgs(fieldTest));
                        });
                    }
                    else {
                        userDialog.ShowError("Failed to join test.");
                    }
                }
            }
            finally {
                // Hides the loading indicator on every exit, including the early not-found return
                // and any exception.
                userDialog.HideLoading();
            }
        }

        /// <summary>
        /// Stops the camera and analysis and turns the torch off whenever the page leaves view.
        /// </summary>
        protected override void OnDisappearing() {
            zxing.IsScanning = false;
            zxing.IsAnalyzing = false;
            zxing.IsTorchOn = false;
            base.OnDisappearing();
        }

        protected virtual void OnPicked(ScanQrPageEventArgs e) {
            Picked?.Invoke(this, e);
        }
    }
}
