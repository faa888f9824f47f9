/*
 * Xamarin.Forms value converters for XAML bindings. Every converter except ChainedConverter
 * delegates to the shared Conversion helpers. It hands them Binding.DoNothing, the value that
 * tells the binding engine to leave the target unchanged. The one-way converters throw
 * NotSupportedException from ConvertBack. ChainedConverter pipes a value through a list of
 * converters and stops once a step returns DoNothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using ZiP.App.Converters;

namespace ZiP.App.Xamarin.Converters
{
    /// <summary>True when the value is an item of the collection given as parameter.</summary>
    public class ContainedInCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertContainedInCollection(Binding.DoNothing, value, parameter);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>True when the value equals the parameter.</summary>
    public class EqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertEquals(Binding.DoNothing, value, parameter);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>Negates a bool, both ways.</summary>
    public class InverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertInverted(Binding.DoNothing, value);

        /// <summary>
        /// ConvertBack uses the same inversion, so a two-way binding negates the value in both
        /// directions.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertInverted(Binding.DoNothing, value);
    }

    /// <summary>True when the value is a collection with items.</summary>
    public class CollectionNotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertCollectionNotEmpty(Binding.DoNothing, value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }

    /// <summary>An enum value as its Description, else its DisplayName, else its name; and back.</summary>
    public class EnumTextConverter : IValueConverter
    {
        /// <summary>
        /// Reflection lookups are cached per converter instance: by enum type and member name for
        /// Convert, and as all fields of a type for ConvertBack.
        /// </summary>
        private readonly Dictionary<ValueTuple<Type, string>, FieldInfo> _fieldInfoCache =
            new Dictionary<ValueTuple<Type, string>, FieldInfo>();

        private readonly Dictionary<Type, FieldInfo[]> _fieldInfosCache = new Dictionary<Type, FieldInfo[]>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertEnumDescriptionOrDisplayName(Binding.DoNothing, value, _fieldInfoCache);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Conversion.ConvertBackEnumDescriptionOrDisplayName(Binding.DoNothing, value, targetType, _fieldInfosCache);
    }

    /// <summary>Runs the value through its converters in order (back: in reverse order).</summary>
    [ContentProperty(nameof(Converters))]
    public class ChainedConverter : IValueConverter
    {
        /// <summary>
        /// ContentProperty lets converters be listed directly as XAML children, in the order they
        /// run.
        /// </summary>
        public List<IValueConverter> Converters { get; } = new List<IValueConverter>();

        /// <summary>
        /// Every converter gets the same targetType, parameter and culture, not the type that the
        /// next step would expect.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Chain(Converters, value, c => v => c.Convert(v, targetType, parameter, culture));

        /// <summary>
        /// Enumerable.Reverse is called explicitly because List.Reverse would reverse the list in
        /// place and return nothing. Example: a chain A, B converts through A then B, and back
        /// through B then A.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Chain(Enumerable.Reverse(Converters), value, c => v => c.ConvertBack(v, targetType, parameter, culture));

        private static object Chain(IEnumerable<IValueConverter> converters, object value,
            Func<IValueConverter, Func<object, object>> step)
        {
            foreach (var converter in converters)
            {
                // This is checked before each step, so once a converter returns DoNothing the
                // remaining ones are skipped and DoNothing is the result.
                if (value == Binding.DoNothing) break;
                value = step(converter)(value);
            }

            return value;
        }
    }
}
