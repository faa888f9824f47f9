// Stand-in for ZXing.Net.Mobile.Forms' scanner view: its camera sees the picture named by the setting
// EVSATRA_SCAN_IMAGE; while scanning and analysing, a code found in it (read with ZXing.Net, pixels by
// SkiaSharp) is reported once per scan.
using System;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;
using ZXing.Common;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        private bool isScanning;

        public event ScanResultDelegate OnScanResult;

        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

        public bool IsAnalyzing { get; set; }

        public bool IsTorchOn { get; set; }

        public bool IsScanning
        {
            get => isScanning;
            set
            {
                var start = value && !isScanning;
                isScanning = value;
                if (start) Task.Run(ScanAsync);
            }
        }

        public void ToggleTorch() => IsTorchOn = !IsTorchOn;

        private async Task ScanAsync()
        {
            var picture = Environment.GetEnvironmentVariable("EVSATRA_SCAN_IMAGE");
            if (string.IsNullOrEmpty(picture)) return;

            while (IsScanning)
            {
                await Task.Delay(Options.DelayBetweenAnalyzingFrames);
                if (!IsScanning || !IsAnalyzing || OnScanResult == null) continue;

                var result = Decode(picture);
                if (result != null) OnScanResult?.Invoke(result);
                // The loop ends after one decode attempt, found or not, while ZXing.Net.Mobile
                // keeps analysing frames as long as scanning goes on.
                return;
            }
        }

        private Result Decode(string path)
        {
            using (var decoded = SKBitmap.Decode(path))
            using (var bitmap = decoded?.Copy(SKColorType.Bgra8888))
            {
                if (bitmap == null) return null;
                var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
                var reader = new BarcodeReaderGeneric
                {
                    AutoRotate = true,
                    Options = new DecodingOptions { PossibleFormats = Options.PossibleFormats, TryHarder = true }
                };
                return reader.Decode(source);
            }
        }
    }
}
