/*
 * Converts between point sequences and the compact polyline text format. Each coordinate is scaled
 * by 1E5 to an integer and stored as the difference from the previous point. That difference is
 * zigzag-signed and written as 5-bit chunks offset by 63 into printable characters. Encode appends
 * latitude then longitude deltas per point, and Decode reverses this, keeping running totals and
 * filling a new T per pair through the caller's setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvsaTra.Common
{
    public static class GooglePolylineConverter
    {
        /// <summary>
        /// Because this is an iterator, the null-or-empty check and all parsing run only when the
        /// result is enumerated, not at the call.
        /// </summary>
        public static IEnumerable<T> Decode<T>(this string polylineString, Action<T, double> latSelector, Action<T, double> lonSelector) where T : new()
        {
            if (string.IsNullOrEmpty(polylineString))
                throw new ArgumentNullException("polylineString");

            var polylineChars = polylineString.ToCharArray();
            var index = 0;

            var currentLat = 0;
            var currentLng = 0;

            while (index < polylineChars.Length)
            {
                // Next lat
                var sum = 0;
                var shifter = 0;
                int nextFiveBits;
                do
                {
                    // A chunk value of 32 or more has the continuation bit set, and the low five
                    // bits go into sum at increasing shifts. For example, "_@" gives 32 then 1, so
                    // sum is 0 | (1 << 5) = 32.
                    nextFiveBits = polylineChars[index++] - 63;
                    sum |= (nextFiveBits & 31) << shifter;
                    shifter += 5;
                } while (nextFiveBits >= 32 && index < polylineChars.Length);

                // Input that ends right after a latitude yields no point for it.
                if (index >= polylineChars.Length)
                    break;

                // A set low bit means negative: sum 1 gives ~0 = -1, and sum 32 gives 16.
                currentLat += (sum & 1) == 1 ? ~(sum >> 1) : sum >> 1;

                // Next lng
                sum = 0;
                shifter = 0;
                do
                {
                    nextFiveBits = polylineChars[index++] - 63;
                    sum |= (nextFiveBits & 31) << shifter;
                    shifter += 5;
                } while (nextFiveBits >= 32 && index < polylineChars.Length);

                if (index >= polylineChars.Length && nextFiveBits >= 32)
                    break;

                currentLng += (sum & 1) == 1 ? ~(sum >> 1) : sum >> 1;

                var mappedObject = new T();
                latSelector(mappedObject, Convert.ToDouble(currentLat) / 1E5);
                lonSelector(mappedObject, Convert.ToDouble(currentLng) / 1E5);
                yield return mappedObject;
            }
        }

        public static string Encode<T>(this IEnumerable<T> locations, Func<T, double> latSelector, Func<T, double> lonSelector)
        {
            var str = new StringBuilder();

            Action<int> encodeDiff = (diff) =>
            {
                // Zigzag: diff -1 becomes ~(-2) = 1 and diff 1 becomes 2, so the sign lives in the
                // low bit.
                int shiftedDiff = (diff << 1);
                if (diff < 0)
                    shiftedDiff = ~shiftedDiff;

                int rem = shiftedDiff;
                while (rem >= 0x20)
                {
                    str.Append((char)((0x20 | (rem & 0x1f)) + 63));
                    rem >>= 5;
                }

                str.Append((char)(rem + 63));
            };

            int lastLat = 0;
            int lastLng = 0;

            foreach (var point in locations)
            {
                // Rounding to five decimals means decoded values can differ from the input by up
                // to 0.000005.
                int lat = (int)Math.Round(latSelector(point) * 1E5);
                int lng = (int)Math.Round(lonSelector(point) * 1E5);

                encodeDiff(lat - lastLat);
                encodeDiff(lng - lastLng);

                lastLat = lat;
                lastLng = lng;
            }

            return str.ToString();
        }
    }
}
