/*
 * Converts bound values for display and back: null checks, membership and equality tests, boolean
 * inversion, non-empty collection checks, and mapping enum members to their Description or
 * DisplayName text. Most methods return the caller's bindingDoNothingValue when the input has the
 * wrong type or no match, so the caller decides how that case is signalled. The two enum methods
 * fill separate caller-supplied reflection caches, so repeated lookups skip reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ComponentModel = System.ComponentModel;

namespace ZiP.App.Converters {
	public static class Conversion {

		public static object ConvertNotNull(
			object bindingDoNothingValue, object value
		) =>
			value != null;

		public static object ConvertContainedInCollection(
			object bindingDoNothingValue, object value, object parameter
		) {
			// A parameter that is not a collection yields bindingDoNothingValue rather than false;
			// an empty collection yields false.
			if (!(parameter is ICollection collection)) return bindingDoNothingValue;

			foreach (var item in collection) {
				// The static object.Equals is used, so a null value matches a null item.
				if (Equals(item, value)) return true;
			}

			return false;
		}

		public static object ConvertEquals(
			object bindingDoNothingValue, object value, object parameter
		) =>
			Equals(value, parameter) ?
				true :
				(object)false;

		public static object ConvertInverted(
			object bindingDoNothingValue, object value
		) =>
			(value is bool boolValue) ?
				!boolValue :
				bindingDoNothingValue;

		public static object ConvertCollectionNotEmpty(
			object bindingDoNothingValue, object value
		) =>
			(value is ICollection collection) ?
				collection.Count > 0 :
				bindingDoNothingValue;

		public static object ConvertEnumDescriptionOrDisplayName(
			object bindingDoNothingValue,
			object value,
			Dictionary<ValueTuple<Type, string>, FieldInfo> fieldInfoCache
		) {
			if (!(value is Enum enumValue)) return bindingDoNothingValue;

			var enumType = value.GetType();
			var enumString = enumValue.ToString();
			var key = ValueTuple.Create(enumType, enumString);

			// The key is the type plus the ToString text, so a combined flags value such as "A, B"
			// finds no field; null is cached and the name fallback below runs.
			if (!fieldInfoCache.TryGetValue(key, out var field)) {
				field = enumType.GetField(enumString);
				fieldInfoCache.Add(key, field);
			}

			var descriptionAttribute = field?.GetCustomAttribute<ComponentModel.DescriptionAttribute>();
			var displayNameAttribute = field?.GetCustomAttribute<ComponentModel.DisplayNameAttribute>();

			if (descriptionAttribute?.Description != null) {
				return descriptionAttribute.Description;
			}

			if (displayNameAttribute?.DisplayName != null) {
				return displayNameAttribute.DisplayName;
			}

			// Enum.GetName returns null for combined or undefined values such as 5, so the
			// ToString text is returned instead.
			return Enum.GetName(enumType, enumValue) ?? enumString;
		}

		public static object ConvertBackEnumDescriptionOrDisplayName(
			object bindingDoNothingValue,
			object value,
			Type targetType,
			Dictionary<Type, FieldInfo[]> fieldInfosCache
		) {
			if (value is string str) {
				try {
					// Member names and numeric strings parse directly; attribute texts are
					// searched only after this fails.
					return Enum.Parse(targetType, str);
				} catch {
					if (!fieldInfosCache.TryGetValue(targetType, out var fields)) {
						fields = targetType.GetFields();
						fieldInfosCache.Add(targetType, fields);
					}

					foreach (var field in fields) {
						string text = null;

						var descriptionAttribute = field.GetCustomAttribute<ComponentModel.DescriptionAttribute>();
						var displayNameAttribute = field.GetCustomAttribute<ComponentModel.DisplayNameAttribute>();

						if (descriptionAttribute?.Description != null) {
							text = descriptionAttribute.Description;
						} else if (displayNameAttribute?.DisplayName != null) {
							text = displayNameAttribute.DisplayName;
						}

						// The first field whose Description, or else DisplayName, equals the
						// string wins, and fields with neither attribute never match.
						if (str == text) {
							try {
								return Enum.Parse(targetType, field.Name);
							} catch {
								return bindingDoNothingValue;
							}
						}
					}
				}
			}

			return bindingDoNothingValue;
		}
	}
}
