// Stand-in for SkiaSharp.Views.Forms' conversions: a Xamarin.Forms colour as a SkiaSharp colour.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
            => new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));

        private static byte ToByte(double channel) => (byte)System.Math.Round(channel * 255);
    }
}
