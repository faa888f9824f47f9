/*
 * Describes how one key figure is named, shown and formatted; subclasses fix the KeyfigureType
 * through the constructor, the rest is set afterwards, and KeyfigureNotDefinedException reports a
 * key figure that is not defined.
 */
using System;
using System.Globalization;
using EvsaTra.Config;

namespace EvsaTra.Core
{
    /// <summary>
    /// A key figure's description: its type, names, icon, unit and how its value is shown.
    /// </summary>
    public abstract class Keyfigure
    {
        protected Keyfigure(KeyfigureType type)
        {
            Type = type;
        }

        public KeyfigureType Type { get; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public Icon Icon { get; set; }

        /// <summary>
        /// Has the same shape as the formatters in KeyfigureConverters, so one of them can be
        /// assigned here directly.
        /// </summary>
        public Func<object, CultureInfo, string> ValueConverter { get; set; }

        public string Unit { get; set; }

        public string ImperialUnit { get; set; }

        /// <summary>
        /// The imperial unit is used only when metric units are off and ImperialUnit is set;
        /// otherwise Unit is shown.
        /// </summary>
        public string UnitForDisplay => AppSettings.UseMetricalUnits || ImperialUnit == null ? Unit : ImperialUnit;

        public object DefaultValue { get; set; }

        public bool ShowInCockpit { get; set; }
    }

    public class KeyfigureNotDefinedException : Exception
    {
        public KeyfigureNotDefinedException(string message)
            : base(message)
        {
        }
    }
}
