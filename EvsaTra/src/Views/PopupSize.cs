/*
 * Popup sizes in device-independent units. Tiny and Small are fixed, while Medium and Large are
 * recomputed on each read as fractions of the main display.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EvsaTra.Views
{
    /// <summary>
    ///  Provides the default size for different popups.
    ///  https://developer.android.com/guide/topics/ui/dialogs
    /// </summary>
    static class PopupSize
    {
        public static Size Tiny => new Size(100, 100);
        public static Size Small => new Size(300, 300);
        /// <summary>
        /// Pixel size divided by density gives units; e.g. 1080 px at density 2.625 is about 411
        /// wide, so Medium is about 288 wide.
        /// </summary>
        public static Size Medium => new Size(0.7 * (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density), 0.5 * (DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density));
        public static Size Large => new Size(0.9 * (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density), 0.8 * (DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density));
    }

}
