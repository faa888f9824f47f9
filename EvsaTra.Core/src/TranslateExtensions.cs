/*
 * Resolves localized text from a ResourceManager for a given culture, using the key prefix plus
 * the value, and returns the value itself when no resource exists.
 */
using System;
using System.Globalization;
using System.Resources;

namespace EvsaTra.Core
{
    public static class TranslateExtensions
    {
        public static string Translate(this Enum e, ResourceManager resourceManager, CultureInfo culture, bool prefixWithEnumName=true)
        {
            var type = e.GetType();
            // With the prefix on, a value Red of an enum type Color looks up the key ColorRed. An
            // undefined enum value gives a null name and so a null result.
            return Translate(Enum.GetName(type, e), prefixWithEnumName?type.Name:null, resourceManager, culture);
        }

        public static string Translate(this string value, string keyPrefix, ResourceManager resourceManager, CultureInfo culture)
        {
            if (value != null)
            {
                var key = keyPrefix + value;

                return resourceManager.GetString(key, culture) ?? value;
            }

            return null;
        }

        public static string Translate(this string value, ResourceManager resourceManager, CultureInfo culture)
        {
            return Translate(value, null, resourceManager, culture);
        }

    }
}
