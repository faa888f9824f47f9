/*
 * Defines one shared Keyfigure<T> instance per metric and fills in its display settings once, when
 * the class is first used. Static field initializers run in textual order before the static
 * constructor body. The fields are created first, AllKeyfigures then gathers them by reflection,
 * and the constructor configures those same objects through Configure. GetKeyfigureByType finds a
 * figure by its KeyfigureType, and ValidateKeyfigures runs every enum value through that lookup,
 * so a value with no matching field throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core
{
    public static class Keyfigures
    {
        /// <summary>
        /// The type argument also types the default value passed to Configure below, so the 0 given
        /// for this figure becomes a double?.
        /// </summary>
        public static readonly Keyfigure<double?> Distance = new Keyfigure<double?>(KeyfigureType.Distance);

        public static readonly Keyfigure<double> Pace = new Keyfigure<double>(KeyfigureType.Pace);
        public static readonly Keyfigure<double> AverageSpeed = new Keyfigure<double>(KeyfigureType.AverageSpeed);
        public static readonly Keyfigure<double> CurrentSpeed = new Keyfigure<double>(KeyfigureType.CurrentSpeed);
        public static readonly Keyfigure<double> MaxSpeed = new Keyfigure<double>(KeyfigureType.MaxSpeed);
        public static readonly Keyfigure<double?> KCal = new Keyfigure<double?>(KeyfigureType.KCal);
        public static readonly Keyfigure<double?> KCalEstimated = new Keyfigure<double?>(KeyfigureType.KCalEstimated);
        public static readonly Keyfigure<double> Ascend = new Keyfigure<double>(KeyfigureType.Ascend);
        public static readonly Keyfigure<double> Descend = new Keyfigure<double>(KeyfigureType.Descend);
        public static readonly Keyfigure<double> CurrentElevation = new Keyfigure<double>(KeyfigureType.CurrentElevation);
        public static readonly Keyfigure<DateTimeOffset> StartTime = new Keyfigure<DateTimeOffset>(KeyfigureType.StartTime);
        public static readonly Keyfigure<DateTimeOffset> StopTime = new Keyfigure<DateTimeOffset>(KeyfigureType.StopTime);

        public static readonly Keyfigure<DateTimeOffset> CurrentTime = new Keyfigure<DateTimeOffset>(KeyfigureType.CurrentTime);

        public static readonly Keyfigure<TimeSpan> TimeInMotion = new Keyfigure<TimeSpan>(KeyfigureType.TimeInMotion);
        public static readonly Keyfigure<TimeSpan> TimeInPause = new Keyfigure<TimeSpan>(KeyfigureType.TimeInPause);
        public static readonly Keyfigure<TimeSpan> TimeTotal = new Keyfigure<TimeSpan>(KeyfigureType.TimeTotal);
        public static readonly Keyfigure<TimeSpan> Pause = new Keyfigure<TimeSpan>(KeyfigureType.Pause);
        public static readonly Keyfigure<double?> CurHeartRate = new Keyfigure<double?>(KeyfigureType.CurrentHeartrate);
        public static readonly Keyfigure<double?> AvgHeartRate = new Keyfigure<double?>(KeyfigureType.AverageHeartrate);
        public static readonly Keyfigure<double?> MinHeartRate = new Keyfigure<double?>(KeyfigureType.MinHeartrate);
        public static readonly Keyfigure<double?> MaxHeartRate = new Keyfigure<double?>(KeyfigureType.MaxHeartrate);
        public static readonly Keyfigure<double?> CurCadence = new Keyfigure<double?>(KeyfigureType.CurrentCadance);
        public static readonly Keyfigure<double?> AvgCadence = new Keyfigure<double?>(KeyfigureType.AvgCadance);
        public static readonly Keyfigure<double?> MaxCadence = new Keyfigure<double?>(KeyfigureType.MaxCadance);
        public static readonly Keyfigure<double?> MinCadence = new Keyfigure<double?>(KeyfigureType.MinCadance);
        public static readonly Keyfigure<double?> CurrentPower = new Keyfigure<double?>(KeyfigureType.CurrentPower);
        public static readonly Keyfigure<double?> NormalizedPower = new Keyfigure<double?>(KeyfigureType.NormalizedPower);
        public static readonly Keyfigure<double?> NormalizedPowerEstimated = new Keyfigure<double?>(KeyfigureType.NormalizedPower_Estimated);
        public static readonly Keyfigure<double?> Power = new Keyfigure<double?>(KeyfigureType.Power);
        public static readonly Keyfigure<double?> PowerEstimated = new Keyfigure<double?>(KeyfigureType.PowerEstimated);
        public static readonly Keyfigure<double?> CurrentSteps = new Keyfigure<double?>(KeyfigureType.CurrentSteps);
        /// <summary>
        /// This is the only uint? figure, and the constructor passes 0u for it so the default
        /// matches that type.
        /// </summary>
        public static readonly Keyfigure<uint?> TotalSteps = new Keyfigure<uint?>(KeyfigureType.TotalSteps);
        public static readonly Keyfigure<double?> TrainingStrain = new Keyfigure<double?>(KeyfigureType.TSS);
        public static readonly Keyfigure<double?> TrainingStrainEstimated = new Keyfigure<double?>(KeyfigureType.TSS_Estimated);
        public static readonly Keyfigure<double?> WindSpeed = new Keyfigure<double?>(KeyfigureType.WindSpeed);
        public static readonly Keyfigure<double?> Temperature = new Keyfigure<double?>(KeyfigureType.Temperature);
        public static readonly Keyfigure<double?> WindDirection = new Keyfigure<double?>(KeyfigureType.WindDirection);

        /// <summary>
        /// This runs after every field initializer, AllKeyfigures included, so the array already
        /// holds these objects when they are configured. An exception thrown by Configure here
        /// surfaces as a TypeInitializationException on first use of the class.
        /// </summary>
        static Keyfigures()
        {
            // The arguments are, in order: the figure, its icon, the resource key that is also the
            // short name, the value formatter, the metric unit, the default value, whether it
            // shows in the cockpit, then the optional imperial unit and estimation flag.
            Configure(Distance, Icon.icon_g_street, "Dist", KeyfigureConverters.DistanceToString, "km", 0, true, "mi");

            Configure(CurrentSpeed, Icon.icon_s_gauge, "CurSpeed", KeyfigureConverters.SpeedToString, "km/h", 0, true, "mph");
            Configure(MaxSpeed, Icon.icon_s_gauge, "MaxSpeed", KeyfigureConverters.SpeedToString, "km/h", 0, false, "mph");
            Configure(AverageSpeed, Icon.icon_s_gauge, "AvgSpeed", KeyfigureConverters.SpeedToString, "km/h", 0, true, "mph");
            Configure(Ascend, Icon.icon_g_arrow_up, "ascend", KeyfigureConverters.ElevationToString, "m", 0, true, "ft");
            Configure(Descend, Icon.icon_g_arrow_down, "descend", KeyfigureConverters.ElevationToString, "m", 0, true, "ft");
            Configure(CurrentElevation, Icon.icon_s_mountains, "CurElevation", KeyfigureConverters.ElevationToString, "m", 0, true, "ft");

            // Time figures default to TimeSpan.Zero and carry an empty unit string rather than
            // null.
            Configure(TimeTotal, Icon.icon_s_stoppwatch_1, "TimeTotal", KeyfigureConverters.TimeSpanToString, "", TimeSpan.Zero, true);
            Configure(TimeInMotion, Icon.icon_s_stoppwatch_1, "TimeInMotion", KeyfigureConverters.TimeSpanToString, "", TimeSpan.Zero, false);
            Configure(TimeInPause, Icon.icon_g_pause, "TimeInPause", KeyfigureConverters.TimeSpanToString, "", TimeSpan.Zero, false);
            // Pause reuses the TimeInPause short name, so it gets the same resource text and
            // ShortName as TimeInPause.
            Configure(Pause, Icon.icon_g_pause, "TimeInPause", KeyfigureConverters.TimeSpanToString, "", TimeSpan.Zero, false);
            
            // DateTime.Now is read once here and converted to a DateTimeOffset with the local
            // offset, so these defaults keep the time at which the class was initialized.
            Configure(CurrentTime, Icon.icon_s_stoppwatch_2, "CurTime", KeyfigureConverters.DateTimeToString, "", DateTime.Now, true);
            Configure(StartTime, Icon.icon_s_stoppwatch_2, "StartDate", KeyfigureConverters.FullDateToString, "", DateTime.Now, false);
            Configure(StopTime, Icon.icon_s_stoppwatch_2, "StopDate", KeyfigureConverters.FullDateToString, "", DateTime.Now, false);

            // Only the current cadence and current heart rate appear in the cockpit; the average,
            // maximum and minimum figures do not.
            Configure(CurCadence, Icon.icon_g_refresh, "CurCadence", KeyfigureConverters.CadenceToString, "u/min", 0, true);
            Configure(AvgCadence, Icon.icon_g_refresh, "AvgCadence", KeyfigureConverters.CadenceToString, "u/min", 0, false);
            Configure(MaxCadence, Icon.icon_g_refresh, "MaxCadence", KeyfigureConverters.CadenceToString, "u/min", 0, false);
            Configure(MinCadence, Icon.icon_g_refresh, "MinCadence", KeyfigureConverters.CadenceToString, "u/min", 0, false);

            Configure(CurHeartRate, Icon.icon_fa_heartrate, "CurHeartrate", KeyfigureConverters.HeartRateToString, "bpm", 0, true);
            Configure(AvgHeartRate, Icon.icon_fa_heartrate, "AvgHeartrate", KeyfigureConverters.HeartRateToString, "bpm", 0, false);
            Configure(MaxHeartRate, Icon.icon_fa_heartrate, "MaxHeartrate", KeyfigureConverters.HeartRateToString, "bpm", 0, false);
            Configure(MinHeartRate, Icon.icon_fa_heartrate, "MinHeartrate", KeyfigureConverters.HeartRateToString, "bpm", 0, false);

            Configure(CurrentSteps, Icon.icon_s_step, "CurSteps", KeyfigureConverters.StepsToString, "spm", 0, false);
            Configure(TotalSteps, Icon.icon_s_step, "TotalSteps", KeyfigureConverters.StepsToString, "", 0u, true);
            
            Configure(KCal, Icon.icon_g_kcal, "Kcal", KeyfigureConverters.KcalToString, "kcal", 0, false);
            // Naming isEstimation skips imperialUnit, which stays null.
            Configure(KCalEstimated, Icon.icon_g_kcal, "Kcal_estimated", KeyfigureConverters.KcalToString, "kcal", 0, false, isEstimation:true);

            // The TSS figures are formatted by the same converter as the kcal figures.
            Configure(TrainingStrain, Icon.icon_g_trainingstress, "TSS", KeyfigureConverters.KcalToString, "", 0, false);
            Configure(TrainingStrainEstimated, Icon.icon_g_trainingstress, "TSS_estimated", KeyfigureConverters.KcalToString, "", 0, false, isEstimation: true);
            
            Configure(Power, Icon.icon_g_power, "Power", KeyfigureConverters.PowerToString, "W", 0, false);
            Configure(PowerEstimated, Icon.icon_g_power, "PowerEstimated", KeyfigureConverters.PowerToString, "W", 0, false, isEstimation:true);
            Configure(NormalizedPower, Icon.icon_g_scaledpower, "NormalizedPower", KeyfigureConverters.PowerToString, "W", 0, false);
            Configure(NormalizedPowerEstimated, Icon.icon_g_scaledpower, "NormalizedPowerEstimated", KeyfigureConverters.PowerToString, "W", 0, false, isEstimation:true);

            // Wind speed reuses the speed formatter and its km/h and mph units.
            Configure(WindSpeed, Icon.icon_s_wind, "WindSpeed", KeyfigureConverters.SpeedToString, "km/h", 0, false, imperialUnit: "mph");
            Configure(WindDirection, Icon.icon_g_globe, "WindDirection", KeyfigureConverters.WinddirectionToString, "", 0, false);

            Configure(Temperature, Icon.icon_s_temp, "Temperature", KeyfigureConverters.TemperatureToString, "°C", 0, false, imperialUnit: "°F");
        }
        
        /// <summary>
        /// Picks every public static field whose type is a closed Keyfigure&lt;&gt;; the property's
        /// own backing field is private and is not matched. GetGenericTypeDefinition throws for a
        /// non-generic field type, so any new public static field here must be a
        /// Keyfigure&lt;T&gt;. This initializer must also stay below the fields, or GetValue would
        /// return null for them.
        /// </summary>
        public static Keyfigure[] AllKeyfigures { get; } = typeof(Keyfigures)
            .GetFields(BindingFlags.Static | BindingFlags.Public)
            .Where(f => f.FieldType.GetGenericTypeDefinition() == typeof(Keyfigure<>))
            .Select(x => (Keyfigure)x.GetValue(null))
            .ToArray();

        /// <summary>
        /// Does a linear search and returns the first figure in AllKeyfigures with the given type.
        /// An enum value without a figure throws KeyfigureNotDefinedException, whose message shows
        /// the enum name, or the number for an undefined value.
        /// </summary>
        public static Keyfigure GetKeyfigureByType(KeyfigureType type)
        {
            var keyfigure = AllKeyfigures.FirstOrDefault(x => x.Type == type);

            if (keyfigure == null)
            {
                throw new KeyfigureNotDefinedException($"Keyfigure with enum type [{type:G}] not defined  in {nameof(Keyfigures)}");
            }

            return keyfigure;
        }

        /// <summary>
        /// Just a design time check 
        /// </summary>
        public static void ValidateKeyfigures()
        {
            // Stops at the first enum value that has no field, since the lookup throws for it.
            var allTypesInEnum = Enum.GetValues(typeof(KeyfigureType));
            foreach (var type in allTypesInEnum)
            {
                GetKeyfigureByType((KeyfigureType)type);
            }
        }

        /// <summary>
        /// Writes the given settings onto one figure; icon and converter are required, and the
        /// other values may be null.
        /// </summary>
        private static void Configure<T>(Keyfigure<T> kf, Icon icon, string shortName, Func<object, System.Globalization.CultureInfo, string> converter, string unit, T defaultValue, bool showInCockpit, string imperialUnit = null, bool isEstimation = false)
        {
            // Name is the resource string for shortName in the current UI culture, uppercased with
            // current culture rules; a missing resource leaves Name null.
            kf.Name = EvsaTra.Core.Resources.KeyfigureResources.ResourceManager.GetString(shortName)?.ToUpper();
            kf.ImperialUnit = imperialUnit;
            kf.ShortName = shortName;
            // The throw expression rejects a null icon before assigning it, so a failing call
            // leaves Name, ImperialUnit and ShortName already set.
            kf.Icon = icon ?? throw new ArgumentNullException(nameof(icon));
            kf.ValueConverter = converter ?? throw new ArgumentNullException(nameof(converter));
            kf.Unit = unit;
            kf.DefaultValue = defaultValue;
            kf.ShowInCockpit = showInCockpit;
            kf.IsEstimation = isEstimation;
        }

    }
}
