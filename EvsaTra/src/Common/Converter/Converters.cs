/*
 * Holds XAML value converters, plus a helper that resolves portal paths to absolute URIs. Most
 * converters only convert one way, so ConvertBack throws for them.
 */
using System;
using System.Globalization;
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Models;
using EvsaTra.Resources;
using Xamarin.Forms;

namespace EvsaTra.Common.Converter
{
    public static class MediaUtil
    {
        /// <summary>
        /// A portal path made absolute on the portal's address; an absolute URL stays as it is.
        /// </summary>
        public static Uri GetAbsoluteUri(string relUrl)
        {
            // Null or empty input gives null, so image converters show no image.
            if (string.IsNullOrEmpty(relUrl)) return null;
            // Only absolute URIs with a scheme starting with "http" are kept; anything else is
            // combined with the portal base address.
            return Uri.TryCreate(relUrl, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http")
                ? uri
                : new Uri(AppConstants.EvsaTraBaseUri, relUrl);
        }
    }

    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Every converter derived from this class is one-way, so bindings to it must not push
        /// values back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    public class RelativeToAbsoluteUriConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var uri = MediaUtil.GetAbsoluteUri(value as string);
            return uri == null ? null : ImageSource.FromUri(uri);
        }
    }

    public class PreviewImageActivityIdToUrl : OneWayConverter
    {
        /// <summary>
        /// The parameter sets the preview size and defaults to 512.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : ImageSource.FromUri(MediaUtil.GetAbsoluteUri($"/Activities/PreviewImage?acid={value}&size={parameter ?? 512}"));
    }

    public class EpochToDateTimeConverter : OneWayConverter
    {
        /// <summary>
        /// The value is Unix seconds, shown as local time in the culture's short date and time
        /// pattern.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : (object)DateTimeOffset.FromUnixTimeSeconds(System.Convert.ToInt64(value)).LocalDateTime.ToString("g", culture);
    }

    public class IntToDurationConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : TimeSpan.FromSeconds(System.Convert.ToDouble(value)).ToString(@"hh\:mm\:ss", culture);
    }

    public class SportTypeToIconConverter : OneWayConverter
    {
        /// <summary>
        /// Both icon converters map the bound number through SportTypesEnum to the same icon; this
        /// one returns the glyph as text and the next returns its font family.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : SportConfig.SportConfigItem.GetIconForSportType((SportTypesEnum)System.Convert.ToInt32(value)).Value.ToString();
    }

    public class SportTypeToIconFontFamilyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : SportConfig.SportConfigItem.GetIconForSportType((SportTypesEnum)System.Convert.ToInt32(value)).FontFamily;
    }

    /// <summary>
    /// Reads the property that the parameter names ("Name", "Icon.Value", ...) of the key figure of the bound type.
    /// </summary>
    public class KeyfigureTypePropertyConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KeyfigureType type)) return null;
            object result = Keyfigures.GetKeyfigureByType(type);
            // Each dot-separated name is read by reflection from the previous result, so
            // "Icon.Value" reads the Icon and then its Value; an unknown name gives null for the
            // rest of the path.
            foreach (var name in (parameter as string ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                result = result?.GetType().GetProperty(name)?.GetValue(result);
            // A char glyph is returned as a string so a label can show it.
            return result is char c ? c.ToString() : result;
        }
    }

    public class InverseBoolConverter : IValueConverter
    {
        /// <summary>
        /// Null or any non-bool value gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// Shows a value as the key figure given as parameter shows it, with its unit.
    /// </summary>
    public class KeyfigureValueDisplayConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a Keyfigure as parameter, the value passes through unchanged.
            if (!(parameter is Keyfigure keyfigure)) return value;
            var text = keyfigure.ValueConverter(value, culture);
            // The unit follows the formatted text after a space; with no unit, the text alone is
            // shown.
            return string.IsNullOrEmpty(keyfigure.UnitForDisplay) ? text : $"{text} {keyfigure.UnitForDisplay}";
        }
    }

    public class FactorConverter : OneWayConverter
    {
        /// <summary>
        /// The value is parsed with the binding culture and the factor with the invariant culture;
        /// for example, value 2 with parameter "0.5" gives 1, and no parameter multiplies by 1.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            System.Convert.ToDouble(value, culture) * System.Convert.ToDouble(parameter ?? 1.0, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Translates the bound value through AppResources; the parameter is the key's prefix.
    /// </summary>
    public class TranslateConverter : OneWayConverter
    {
        /// <summary>
        /// The parameter is passed as the key prefix, and a null value gives null.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value?.ToString().Translate(parameter as string, AppResources.ResourceManager, AppResources.Culture);
    }
}
