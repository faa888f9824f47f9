// Stand-in for Xamarin.Essentials' ColorConverters and UnitConverters: hex colours and great-circle distances.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class ColorConverters
    {
        // Takes #RGB, #ARGB, #RRGGBB and #AARRGGBB.
        public static Color FromHex(string hex)
        {
            // Digit counts other than 3, 4, 6 and 8 still parse here, where Xamarin.Essentials
            // gives Color.Empty: one or two digits are doubled, and five or seven are read as ARGB
            // with a low or zero alpha.
            var digits = hex.TrimStart('#');
            if (digits.Length <= 4) digits = string.Concat(digits.Select(c => new string(c, 2)));
            if (digits.Length == 6) digits = "FF" + digits;
            return Color.FromArgb(int.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }
    }

    public static class UnitConverters
    {
        private const double MeanEarthRadiusInKilometers = 6371.0;

        public static double DegreesToRadians(double degrees) => degrees * Math.PI / 180.0;

        public static double RadiansToDegrees(double radians) => radians * 180.0 / Math.PI;

        public static double CoordinatesToKilometers(double lat1, double lon1, double lat2, double lon2)
        {
            var dLat = DegreesToRadians(lat2 - lat1);
            var dLon = DegreesToRadians(lon2 - lon1);
            var a = Math.Pow(Math.Sin(dLat / 2), 2)
                    + Math.Cos(DegreesToRadians(lat1)) * Math.Cos(DegreesToRadians(lat2)) * Math.Pow(Math.Sin(dLon / 2), 2);
            return MeanEarthRadiusInKilometers * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }
}
