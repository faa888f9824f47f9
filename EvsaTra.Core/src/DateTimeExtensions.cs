/*
 * Converts between DateTime and whole seconds since the Unix epoch: input goes to UTC first, the
 * long cast truncates fractions toward zero, and results come back as local time.
 */
using System;

namespace EvsaTra.Core
{
    public static class DateTimeExtensions
    {
        // epoche without time component..
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ToUnixTimeSeconds(this DateTime dateTime)
        {
            var seconds = (dateTime.ToUniversalTime() - Epoch).TotalSeconds;
            return (long)seconds;
        }

        public static DateTime ToDateTime(this long unixTimeSeconds)
        {
            return (Epoch + TimeSpan.FromSeconds(unixTimeSeconds)).ToLocalTime();
        }
        
    }
}
