// Stand-in for Xamarin.Essentials' DeviceDisplay and Vibration: a phone screen in portrait; keeping the
// screen on and vibrating have nothing to act on here.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static bool KeepScreenOn { get; set; }

        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 2160, 3, DisplayOrientation.Portrait);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    public enum DisplayOrientation
    {
        Unknown,
        Portrait,
        Landscape
    }

    public static class Vibration
    {
        public static void Vibrate(double duration)
        {
        }
    }

    public class FeatureNotSupportedException : System.NotSupportedException
    {
    }
}
