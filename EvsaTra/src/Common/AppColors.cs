/*
 * Exposes named colors that are looked up by key in the running application's resource dictionary
 * on every property read, with nothing cached. Each color therefore reflects what the resources
 * hold at that moment. Error and AccentRed read the same key.
 */
using Xamarin.Forms;

namespace EvsaTra.Common
{
    public static class AppColors
    {
        private static T GetResourceValue<T>(string keyName)
        {
            // If the key is absent, value stays null and the cast below throws for a value type
            // such as Color.
            Application.Current.Resources.TryGetValue(keyName, out object value);
            return (T)value;
        }

        public static Color TextColor => GetResourceValue<Color>("TextColor");

        public static Color Background => GetResourceValue<Color>("Background");

        public static Color Success => GetResourceValue<Color>("SuccessGreen");

        public static Color Error => GetResourceValue<Color>("ErrorRed");

        public static Color Info => GetResourceValue<Color>("InfoBlue");

        public static Color Warning => GetResourceValue<Color>("WarningOrange");

        public static Color AccentBlue => GetResourceValue<Color>("AccentBlue");

        public static Color AccentRed => GetResourceValue<Color>("ErrorRed");
        
        public static Color AccentOrange => GetResourceValue<Color>("AccentOrange");

        public static Color AccentOrangeDark => GetResourceValue<Color>("AccentOrangeDark");

        public static Color AccentOrangeLight => GetResourceValue<Color>("AccentOrangeLight");
    }
}
