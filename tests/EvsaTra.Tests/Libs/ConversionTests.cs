/*
 * Checks enum-to-text conversion that uses a shared cache of (Type, string) keys to FieldInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using ZiP.App.Converters;
using Xunit;

namespace EvsaTra.Tests.Libs
{
    public class ConversionTests
    {
        [Flags]
        public enum Days
        {
            /// <summary>
            /// Mon has a Description and is shown as that text, while Tue has none.
            /// </summary>
            [Description("Monday")] Mon = 1,
            Tue = 2
        }

        /// <summary>
        /// Covers a single value with a description, a flag combination shown as member names
        /// joined by commas, and an undefined value shown as its number.
        /// </summary>
        [Theory]
        [InlineData(Days.Mon, "Monday")]
        [InlineData(Days.Mon | Days.Tue, "Mon, Tue")]
        [InlineData((Days)8, "8")]
        public void EnumText_NamesCombinedAndUndefinedValues(Days value, string expected)
        {
            var cache = new Dictionary<ValueTuple<Type, string>, FieldInfo>();

            Assert.Equal(expected, Conversion.ConvertEnumDescriptionOrDisplayName(null, value, cache));
            // The second call runs against the cache filled by the first and must return the same
            // text.
            Assert.Equal(expected, Conversion.ConvertEnumDescriptionOrDisplayName(null, value, cache));
        }
    }
}
