// Stand-in for ZXing.Net.Mobile's scanning options: which codes to look for, how long to wait between
// analysed frames, and how to pick the camera's resolution.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public delegate CameraResolution CameraResolutionSelectorDelegate(List<CameraResolution> availableResolutions);

    public class MobileBarcodeScanningOptions
    {
        public int DelayBetweenAnalyzingFrames { get; set; } = 150;

        public List<BarcodeFormat> PossibleFormats { get; set; }

        public CameraResolutionSelectorDelegate CameraResolutionSelector { get; set; }
    }

    public class CameraResolution
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
