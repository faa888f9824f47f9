/*
 * Converts flag enum values to and from arrays of member names, such as the equipment flags mapped
 * in EquipmentProfile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaTra.Config
{
    public static class FlagExtensions
    {
        public static string[] ToFlagsArray<T>(this T source)
            where T : Enum
        {
            // Relies on the enum's text form listing combined members separated by ", ".
            return source.ToString()
                .Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static T ToEnum<T>(this IEnumerable<string> names)
           where T : Enum
        {
            var enumType = typeof(T);
            long returnValue = 0;

            var values = Enum.GetValues(enumType).Cast<T>().ToArray();

            // Names match members case-insensitively, and unknown names are skipped. Matches are
            // OR-ed together, so ["a", "C"] with A = 1 and C = 4 gives 5, and an empty list gives
            // 0.
            foreach (var name in names)
            {
                foreach (var v in values)
                {
                    if (string.Equals(v.ToString("G"), name, StringComparison.OrdinalIgnoreCase))
                    {
                        returnValue |= Convert.ToInt64(v.ToString("D"));
                        break;
                    }
                }
            }

            return (T)Convert.ChangeType(returnValue, Enum.GetUnderlyingType(enumType));
        }
    }
}
