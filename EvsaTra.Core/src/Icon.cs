/*
 * A catalogue of font glyph icons, kept as shared static instances that each pair one character
 * with the font family containing it. Three font families are exposed as platform-dependent
 * strings. Every static icon is built once, at type initialization, from a code point and one of
 * those family strings. Consumers render Value as text in the font named by FontFamily. The
 * parameterless constructor and the public setters also let an icon be filled in after
 * construction.
 */
using Xamarin.Essentials;
namespace EvsaTra.Core
{
    public sealed class Icon
    {
        /// <summary>
        /// This one is built from a char literal, so it uses the char constructor. It reads
        /// SportFontFamily during static initialization, which works because that property is
        /// computed on each access rather than held in a field.
        /// </summary>
        public static Icon Default { get; } = new Icon('\uE601', SportFontFamily);
        /// <summary>
        /// On Android the string names the bundled font file, followed by the family inside it
        /// after the '#'. Other platforms get a bare family name. The platform is checked on every
        /// read, but each static icon keeps the string it received when the type was initialized.
        /// </summary>
        public static string SportFontFamily => DeviceInfo.Platform == DevicePlatform.Android ? "sport.ttf#sport" : "sport";

        /// <summary>
        /// Each entry passes an int code point to the int constructor, which casts it to char.
        /// Every value here must therefore stay below 65536, or the cast would drop its upper bits.
        /// </summary>
        public static Icon icon_walking { get; } = new Icon(58888, SportFontFamily);
        public static Icon icon_swim { get; } = new Icon(58880, SportFontFamily);
        public static Icon icon_spinning { get; } = new Icon(58891, SportFontFamily);
        public static Icon icon_skialpin { get; } = new Icon(58892, SportFontFamily);
        public static Icon icon_skating { get; } = new Icon(58886, SportFontFamily);
        public static Icon icon_s_wind { get; } = new Icon(58915, SportFontFamily);
        public static Icon icon_s_temp { get; } = new Icon(58917, SportFontFamily);
        public static Icon icon_s_stopwatch_3 { get; } = new Icon(58898, SportFontFamily);
        public static Icon icon_s_stoppwatch_2 { get; } = new Icon(58896, SportFontFamily);
        public static Icon icon_s_stoppwatch_1 { get; } = new Icon(58895, SportFontFamily);
        public static Icon icon_s_step { get; } = new Icon(58899, SportFontFamily);
        public static Icon icon_s_snowshoeing { get; } = new Icon(59655, SportFontFamily);
        public static Icon icon_s_snowboard { get; } = new Icon(59653, SportFontFamily);
        public static Icon icon_s_scale_unbalanced { get; } = new Icon(58919, SportFontFamily);
        public static Icon icon_s_premium { get; } = new Icon(58911, SportFontFamily);
        public static Icon icon_s_mountains { get; } = new Icon(58893, SportFontFamily);
        public static Icon icon_s_kickbike { get; } = new Icon(59648, SportFontFamily);
        public static Icon icon_s_inlineskating { get; } = new Icon(59652, SportFontFamily);
        public static Icon icon_s_iceskating { get; } = new Icon(59650, SportFontFamily);
        public static Icon icon_s_horseriding { get; } = new Icon(59651, SportFontFamily);
        public static Icon icon_s_golf { get; } = new Icon(59654, SportFontFamily);
        public static Icon icon_s_gauge { get; } = new Icon(58897, SportFontFamily);
        public static Icon icon_s_dash { get; } = new Icon(58916, SportFontFamily);
        public static Icon icon_s_car { get; } = new Icon(59649, SportFontFamily);
        public static Icon icon_running { get; } = new Icon(58884, SportFontFamily);
        public static Icon icon_racingbike { get; } = new Icon(58881, SportFontFamily);
        public static Icon icon_nordicwalking { get; } = new Icon(58887, SportFontFamily);
        public static Icon icon_mountainbike { get; } = new Icon(58883, SportFontFamily);
        public static Icon icon_motorbike { get; } = new Icon(58894, SportFontFamily);
        public static Icon icon_hike { get; } = new Icon(58882, SportFontFamily);

        /// <summary>
        /// Follows the same Android file#family versus bare-name rule as SportFontFamily.
        /// </summary>
        public static string GlyphiconsFontFamily => DeviceInfo.Platform == DevicePlatform.Android ? "glyphicons-halflings-regular.ttf#GLYPHICONS Halflings" : "MyGlyhicons";
        public static Icon icon_g_wrench { get; } = new Icon(57654, GlyphiconsFontFamily);
        public static Icon icon_g_trainingstress { get; } = new Icon(57351, GlyphiconsFontFamily);
        public static Icon icon_g_time { get; } = new Icon(57379, GlyphiconsFontFamily);
        public static Icon icon_g_street { get; } = new Icon(57380, GlyphiconsFontFamily);
        public static Icon icon_g_stop { get; } = new Icon(57460, GlyphiconsFontFamily);
        public static Icon icon_g_settings { get; } = new Icon(57369, GlyphiconsFontFamily);
        public static Icon icon_g_scaledpower { get; } = new Icon(57698, GlyphiconsFontFamily);
        public static Icon icon_g_repeat { get; } = new Icon(57392, GlyphiconsFontFamily);
        public static Icon icon_g_refresh { get; } = new Icon(57393, GlyphiconsFontFamily);
        public static Icon icon_g_records { get; } = new Icon(57429, GlyphiconsFontFamily);
        public static Icon icon_g_power { get; } = new Icon(57698, GlyphiconsFontFamily);
        public static Icon icon_g_play { get; } = new Icon(57458, GlyphiconsFontFamily);
        public static Icon icon_g_pause { get; } = new Icon(57459, GlyphiconsFontFamily);
        public static Icon icon_g_other { get; } = new Icon(57687, GlyphiconsFontFamily);
        public static Icon icon_g_marker { get; } = new Icon(57442, GlyphiconsFontFamily);
        public static Icon icon_g_kcal { get; } = new Icon(57604, GlyphiconsFontFamily);
        public static Icon icon_g_globe { get; } = new Icon(57653, GlyphiconsFontFamily);
        public static Icon icon_g_envelope { get; } = new Icon(9993, GlyphiconsFontFamily);
        public static Icon icon_g_dashboard { get; } = new Icon(57665, GlyphiconsFontFamily);
        public static Icon icon_g_calendar { get; } = new Icon(57609, GlyphiconsFontFamily);
        public static Icon icon_g_arrow_up { get; } = new Icon(57491, GlyphiconsFontFamily);
        public static Icon icon_g_arrow_down { get; } = new Icon(57492, GlyphiconsFontFamily);

        /// <summary>
        /// Same platform rule again: Android gets the font file plus family name, other platforms
        /// the family name alone.
        /// </summary>
        public static string FontAwesomeFontFamily => DeviceInfo.Platform == DevicePlatform.Android ? "fontawesome-webfont.ttf#FontAwesome" : "FontAwesome";
        public static Icon icon_fa_line_chart { get; } = new Icon(61953, FontAwesomeFontFamily);
        public static Icon icon_fa_heartrate { get; } = new Icon(61982, FontAwesomeFontFamily);
        public static Icon icon_fa_feed { get; } = new Icon(61632, FontAwesomeFontFamily);
        public static Icon icon_fa_cart { get; } = new Icon(61562, FontAwesomeFontFamily);
        public static Icon icon_fa_bug { get; } = new Icon(61832, FontAwesomeFontFamily);
        public static Icon icon_fa_book { get; } = new Icon(61485, FontAwesomeFontFamily);

        /// <summary>
        /// These sport icons come after the other families in the file but still use
        /// SportFontFamily; their position does not change the font they render with.
        /// </summary>
        public static Icon icon_s_elleptical { get; } = new Icon(58889, SportFontFamily);
        public static Icon icon_s_crosscountryskiing { get; } = new Icon(58890, SportFontFamily);
        public static Icon icon_s_bike { get; } = new Icon(58885, SportFontFamily);

        /// <summary>
        /// Leaves Value as '\0' and FontFamily as null until both are assigned through the setters.
        /// </summary>
        public Icon()
        {
        }
        /// <summary>
        /// The (char) cast is a narrowing conversion that, in the default unchecked context, keeps
        /// only the low 16 bits instead of throwing. So 65536 + n would silently become n.
        /// </summary>
        public Icon(int value, string fontFamily)
        {
            Value = (char)value;
            FontFamily = fontFamily;
        }
        /// <summary>
        /// Stores the character as given, with no conversion.
        /// </summary>
        public Icon(char value, string fontFamily)
        {
            Value = value;
            FontFamily = fontFamily;
        }

        /// <summary>
        /// These setters also work on the shared static instances, so assigning to Value or
        /// FontFamily of Icon.Default changes what every other user of that instance sees.
        /// </summary>
        public char Value { get; set; }
        public string FontFamily { get; set; }
    }
}
