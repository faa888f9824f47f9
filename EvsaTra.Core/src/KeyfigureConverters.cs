/*
 * Turns raw key figure values into display text for a culture. Each formatter checks the boxed
 * type first and returns a fixed placeholder such as "-", "0" or a zero in the target format when
 * the value is null or of another type. Distance, speed and elevation read
 * AppSettings.UseMetricalUnits on every call, so switching the setting changes the next output
 * without rebuilding anything.
 */
using System;
using System.Globalization;
using EvsaTra.Config;

namespace EvsaTra.Core
{
    public class KeyfigureConverters
    {
		public static string HeartRateToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
                var dValue = (double)value;
                // Math.Round rounds halves to even by default, so 72.5 shows as "72" and 73.5 as
                // "74".
                return Math.Round(dValue).ToString("F0", culture);
			}

			return "-";
		}

		public static string CadenceToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
				var dValue = (double)value;
				return Math.Round(dValue).ToString("F0", culture);
			}

			return "0";
		}

		public static string StepsToString(object value, CultureInfo culture)
		{
			// Only uint and double are formatted; any other type, such as ulong, falls through to
			// "0".
			if (value != null && value is uint)
			{
                return ((uint)value).ToString("D", culture);
			}
			else if (value != null && value is double)
			{
                return ((double)value).ToString("F0", culture);
			}

			return "0";
		}

		public static string KcalToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
				return ((double)value).ToString("F0", culture);
			}
			return "0";
		}

		public static string PowerToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
				return ((double)value).ToString("F0", culture);
			}
			return "0";
		}

		public static string WinddirectionToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
				var wind = (double)value;
				var tenthsOfDegree = wind * 10;
				// The first entry is repeated at the end, so rounding a direction just below 360°
				// up to index 16 still gives north.
				var directions = new [] { "N", "NNO", "NO", "ONO", "O", "OSO", "SO", "SSO", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW", "N" };
				// The value in degrees becomes tenths of a degree, is folded into one turn and
				// divided into 16 sectors of 22.5°: 350° gives 3500 / 225 = 15.56, rounded to 16,
				// the last entry; 100° gives 4.44, rounded to 4.
				var index = (int)Math.Round(tenthsOfDegree % 3600 / 225);
    			
				return directions[index];
			}
			return "-";
		}

		public static string TemperatureToString(object value, CultureInfo culture)
		{
			if (value != null && value is double)
			{
				return ((double)value).ToString("F1", culture);
            }

            return "-";
        }
        
		public static Func<object, CultureInfo, string> DistanceToString = (value, culture) =>
        {
            if (value is double)
			{
				var distance = (double)value;

                if (!AppSettings.UseMetricalUnits)
                {
                    distance *= 0.621371;
                }
                 
                // The value is in metres: 5000 gives "5.000" in km, or 5000 × 0.621371 / 1000 =
                // "3.107" in miles.
                return (distance / 1000.0).ToString("F3", culture);   
			}

            return (0.0).ToString("F3", culture);
        };

		public static Func<object, CultureInfo, string> SpeedToString = (value, culture) =>
        {
			if (value != null && value is double)
			{
				var speed = (double)value;

                if (!AppSettings.UseMetricalUnits)
                {
                    speed *= 0.621371;
                }

                // The value is in m/s: 10 m/s gives 36 km/h, or 10 × 0.621371 × 3.6 = "22.4" in
                // mph.
                return (speed * 3.6).ToString("F1", culture);
			}

            return (0.0).ToString("F1", culture);
        };

		public static Func<object, CultureInfo, string> ElevationToString = (value, culture) =>
        {
			if (value != null && value is double)
			{
                var elevation = (double)value;

                if (!AppSettings.UseMetricalUnits)
                {
                    elevation *= 3.28084;
                }

                // The value is in metres, shown in feet when metric is off; "N0" adds group
                // separators, so 1234.6 gives "1,235" in an English culture.
                return Math.Round(elevation).ToString("N0", culture);
			}

            return (0.0).ToString("N0", culture);
        };

		public static Func<object, CultureInfo, string> TimeSpanToString = (value, culture) =>
        {
			if (value != null && value is TimeSpan)
			{
				var timespan = (TimeSpan)value;

				// A day or more shows only the whole hours: 1 day 2 h 30 min gives "26h".
				if (timespan.TotalDays >= 1.0)
                {
					return $"{((int)timespan.TotalHours)}h";
                }

                return string.Format(culture, "{0:hh\\:mm\\:ss}", timespan);
			}

            return "00:00:00";
        };

		public static Func<object, CultureInfo, string> DateTimeToString = (value, culture) =>
        {
            if (value != null && value is DateTime)
			{
				var date = (DateTime)value;

                return string.Format(culture, "{0:HH:mm:ss}", date);            
			}
			else if (value != null && value is DateTimeOffset)
			{
				var date = (DateTimeOffset)value;

                // A DateTimeOffset is shown in device local time, while a DateTime is shown as it
                // is.
                return string.Format(culture, "{0:HH:mm:ss}", date.LocalDateTime);            
			}


            return "00:00:00";
        };

		public static Func<object, CultureInfo, string> FullDateToString = (value, culture) =>
        {
			if (value != null && value is DateTimeOffset)
			{
				var date = (DateTimeOffset)value;

				return string.Format(culture, "{0:dd.MM.yyyy HH:mm}", date);
			}

            // Any value that is not a DateTimeOffset gives a time-shaped placeholder instead of a
            // date.
            return "00:00:00";
        };
    }
}
