/*
 * A static settings facade that stores app state in Xamarin.Essentials Preferences. Each property
 * reads or writes one key on every access. Numbers, flags and strings are stored directly, while
 * complex values are stored as Newtonsoft JSON text. Sensors is the only setting kept in memory as
 * well: it merges two stored lists into a cache, and its setter splits the list back into those
 * two keys.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;
using EvsaTra.Core;
using EvsaTra.Core.Utils;
using Xamarin.Essentials;

namespace EvsaTra.Config
{
	public static class AppSettings
    {
		public static Core.Models.Theme ThemeOption {
			// When no theme has been stored, the default depends on whether the platform supports
			// a system default theme: 0 if it does, otherwise 1. The stored int is cast straight
			// to the Theme enum, so an Android 9 device with no saved value gets Theme 1.
			get { return (Core.Models.Theme)Preferences.Get("ThemeOption", HasDefaultThemeOption ? 0 : 1); }
			set { Preferences.Set("ThemeOption", (int)value); }
		}

		public static bool HasDefaultThemeOption
		{
			get
			{
				// The threshold is 13.0 for every platform except UWP and Android. For example,
				// Android 9.0 is compared against 10.0, which is lower, so the property is false.
				var minimumPlatformVersion = new Version(13, 0);
				if (DeviceInfo.Platform == DevicePlatform.UWP)
				{
					minimumPlatformVersion = new Version(10, 0, 17763, 1);
				}
				else if (DeviceInfo.Platform == DevicePlatform.Android)
				{
					minimumPlatformVersion = new Version(10, 0);
				}
				return DeviceInfo.Version >= minimumPlatformVersion;
			}
		}

		public static bool HasPromptEnergyOptimizations
		{
			get { return Preferences.Get("PT_PromptEnergyOptimizations", false); }
			set { Preferences.Set("PT_PromptEnergyOptimizations", value); }
		}

		public static bool TourCompleted
		{
			get { return Preferences.Get("PT_TOUR_COMPLETED", false); }
			set { Preferences.Set("PT_TOUR_COMPLETED", value); }
		}

		public static TrackingState LastState
		{
			get { return JsonConvert.DeserializeObject<TrackingState>(Preferences.Get("PT_LAST_TRACKING_STATE", "")); }
			set { Preferences.Set("PT_LAST_TRACKING_STATE", JsonConvert.SerializeObject(value)); }
		}

		public static string TargetRouteId
		{
			// Returns null until a route id has been stored.
			get { return Preferences.Get("PT_TARGET_ROUTE_ID", null); }
			set { Preferences.Set("PT_TARGET_ROUTE_ID", value); }
		}

		public static int FollowMode
		{
			get { return Preferences.Get("PT_FollowMode", 0); }
			set { Preferences.Set("PT_FollowMode", value); }
		}

		public static float MapLastZoomLevel
		{
			get { return Preferences.Get("PT_MapLastZoomLevel", 18.0f); }
			set { Preferences.Set("PT_MapLastZoomLevel", value); }
		}

		public static System.Collections.Generic.List<KeyfigureType?> GridPositions
        {
			get { return JsonConvert.DeserializeObject<System.Collections.Generic.List<KeyfigureType?>>(Preferences.Get("PT_GridPositions", "")); }
			set { Preferences.Set("PT_GridPositions", JsonConvert.SerializeObject(value)); }
		}

        private static ImmutableList<SensorBase> sensorsCache = null;
        public static ImmutableList<SensorBase> Sensors
        {
            get
            {
                // The cache is built on first read from the two stored lists, BLE sensors first
                // and then native ones. So after a restart the order is BLE-first, even if the
                // list was set in another order.
                if (sensorsCache == null)
                {
                    var collection = new System.Collections.Generic.List<SensorBase>();
                    var bleSensors = BleSensors;
                    // A stored null deserializes to null, and this check skips it instead of
                    // passing null to AddRange.
                    if (bleSensors != null)
                    {
                        collection.AddRange(bleSensors);
                    }
                    var nativeSensors = NativeSensors;
                    if (nativeSensors != null)
                    {
                        collection.AddRange(nativeSensors);
                    }

                    sensorsCache = collection.ToImmutableList();    
                }

                // Callers get an immutable list, so they cannot change the cached collection.
                return sensorsCache.ToImmutableList();
            }
            set
            {
                // The list is split by runtime type for storage. A sensor that is neither a
                // BleSensor nor a NativeSensor stays in the cache for this session, but it is not
                // persisted, so it is gone after the cache is rebuilt. Setting null stores null
                // under both keys and clears the cache, so the next read rebuilds an empty list.
                BleSensors = value?.OfType<Core.Models.BleSensor>()?.ToImmutableList();
                NativeSensors = value?.OfType<NativeSensor>()?.ToImmutableList();
                sensorsCache = value?.ToImmutableList();
            }
        }

        private static readonly JsonSerializerSettings _inheritanceFriendlySettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All
        };

        private const string BleSensorsKey = "PT_BLE_SENSORS";
        private static ImmutableList<Core.Models.BleSensor> BleSensors
        {
            // The "[]" default yields an empty list when nothing has been saved yet.
            get { return JsonConvert.DeserializeObject<ImmutableList<Core.Models.BleSensor>>(Preferences.Get(BleSensorsKey, "[]")); }
            set { Preferences.Set(BleSensorsKey, JsonConvert.SerializeObject(value)); }
        }

        private const string NativeSensorsKey = "PT_NATIVE_SENSORS";
        private static ImmutableList<NativeSensor> NativeSensors
        {
            get { return JsonConvert.DeserializeObject<ImmutableList<NativeSensor>>(Preferences.Get(NativeSensorsKey, "[]")); }
            set { Preferences.Set(NativeSensorsKey, JsonConvert.SerializeObject(value)); }
        }

        private const string UseAutomaticSyncKey = "PT_USE_AUTOMATIC_SYNC";
        public static bool UseAutomaticSync
        {
            get { return Preferences.Get(UseAutomaticSyncKey, true); }
            set { Preferences.Set(UseAutomaticSyncKey, value); }
        }

        private const string UseMetricalUnitsKey = "PT_USE_METRICAL_UNITS";
        public static bool UseMetricalUnits
        {
            get { return Preferences.Get(UseMetricalUnitsKey, true); }
            set { Preferences.Set(UseMetricalUnitsKey, value); }
        }

        /// <summary>
        /// Unlike its neighbours, this is held only in memory, so it stays null until something
        /// assigns it during the session.
        /// </summary>
        public static string ActivityRawBasePath { get; set; }
        private const string SaveRawDataKey = "PT_SAVE_RAW_ACTIVITY_CSV";
        public static bool SaveRawData
        {
            get { return Preferences.Get(SaveRawDataKey, false); }
            set { Preferences.Set(SaveRawDataKey, value); }
        }


        private const string MapTypeKey = "PT_MAP_TYPE";
        public static TrackingMapType LastMapType
        {
            // The stored int is cast directly to the enum, so 0 is the map type used when nothing
            // is stored.
            get { return (TrackingMapType)Preferences.Get(MapTypeKey, 0); }
            set { Preferences.Set(MapTypeKey, (int)value); }
        }


        private const string TrackingParametersKey = "PT_TRACKING_PARAMS";

        public static TrackCalculationParameters TrackingParameters
        {
            // The "{}" default deserializes to an instance whose properties keep their constructor
            // or field defaults.
            get { return JsonConvert.DeserializeObject<TrackCalculationParameters>(Preferences.Get(TrackingParametersKey, "{}")); }
            set { Preferences.Set(TrackingParametersKey, JsonConvert.SerializeObject(value)); }
        }

        private const string AutoUnpauseKey = "PT_AutoUnpause_Enabled";
        public static bool AutoUnpause
        {
            get { return Preferences.Get(AutoUnpauseKey, true); }
            set { Preferences.Set(AutoUnpauseKey, value); }
        }
        
        private const string UnpauseDistanceKey = "PT_AutoUnpause_Distance";
        public static double UnpauseDistance
        {
            // When nothing is stored, the value is 50.0.
            get { return Preferences.Get(UnpauseDistanceKey, 50.0); }
            set { Preferences.Set(UnpauseDistanceKey, value); }
        }
    }
}
