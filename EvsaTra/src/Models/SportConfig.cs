using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using EvsaTra.Core;

namespace EvsaTra.Models
{
    /// <summary>
    /// Defines the <see cref="SportConfig" />
    /// </summary>
    public class SportConfig
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SportConfig"/> class.
        /// </summary>
        public SportConfig()
        {
            SportConfigList = new List<SportConfigItem>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SportConfigList.
        /// </summary>
        public List<SportConfigItem> SportConfigList { get; set; }

        private static List<Type> TypeList => new List<Type> { typeof(SportConfig), typeof(SportConfigItem), typeof(SportTypesEnum) };

        #endregion

        #region Indexers

        /// <summary>
        /// The this.
        /// </summary>
        /// <param name="sportTypesEnum">The sportTypesEnum<see cref="SportTypesEnum"/>.</param>
        /// <param name="equipmentSportType">The equipmentSportType<see cref="int"/>.</param>
        /// <returns>The <see cref="SportConfigItem"/>.</returns>
        public SportConfigItem this[SportTypesEnum sportTypesEnum, int equipmentSportType] => SportConfigList.FirstOrDefault(s => s.SportType == sportTypesEnum && s.EquipmentSportType == equipmentSportType);

        /// <summary>
        /// The this.
        /// </summary>
        /// <param name="sportTypesEnum">The sportTypesEnum<see cref="SportTypesEnum"/>.</param>
        /// <returns>The <see cref="SportConfigItem"/>.</returns>
        public SportConfigItem this[SportTypesEnum sportTypesEnum] => SportConfigList.FirstOrDefault(s => s.SportType == sportTypesEnum);

        #endregion

        #region Methods

        /// <summary>
        /// The LoadSportConfig.
        /// </summary>
        /// <returns>The <see cref="SportConfig"/>.</returns>
        public static SportConfig LoadSportConfig()
        {
            var typeInfo = typeof(SportConfig).GetTypeInfo();

            var jsonStream = typeInfo.Assembly.GetManifestResourceStream("EvsaTra.SportConfig.json");
            string json;
            using (StreamReader streamReader = new StreamReader(jsonStream))
            {
                json = streamReader.ReadToEnd();
            }

            return JsonConvert.DeserializeObject<SportConfig>(json);
        }

        /// <summary>
        /// The SetDefaultParamAllBikes.
        /// </summary>
        /// <param name="sportConfigItem">The sportConfigItem<see cref="SportConfigItem"/>.</param>
        private static void SetDefaultParamAllBikes(SportConfigItem sportConfigItem)
        {
            sportConfigItem.PowerCalculation = true;
            sportConfigItem.StepCalculation = false;
            sportConfigItem.SegmentInverse = false;
            sportConfigItem.Runningmode = false;
            sportConfigItem.DescentOnly = false;
            sportConfigItem.AscentOnly = false;
            sportConfigItem.NordicSki = false;
        }

        /// <summary>
        /// The SetDefaultParamAllRuns.
        /// </summary>
        /// <param name="sportConfigItem">The sportConfigItem<see cref="SportConfigItem"/>.</param>
        private static void SetDefaultParamAllRuns(SportConfigItem sportConfigItem)
        {
            sportConfigItem.PowerCalculation = true;
            sportConfigItem.StepCalculation = true;
            sportConfigItem.SegmentInverse = false;
            sportConfigItem.Runningmode = true;
            sportConfigItem.DescentOnly = false;
            sportConfigItem.AscentOnly = false;
            sportConfigItem.NordicSki = false;
            sportConfigItem.Minheartratetocalculate = 40;
            sportConfigItem.Minstepstocalculate = 80;
        }

        /// <summary>
        /// The SetSortIndex.
        /// </summary>
        /// <param name="sportType">The sportType<see cref="SportTypesEnum"/>.</param>
        /// <param name="sortIndex">The sortIndex<see cref="int"/>.</param>
        private void SetSortIndex(SportTypesEnum sportType, int sortIndex)
        {
            this[sportType].SortIndex = sortIndex;
        }

        #endregion

        /// <summary>
        /// Defines the <see cref="SportConfigItem" />
        /// </summary>
        public class SportConfigItem : IComparable<SportConfigItem>
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="SportConfigItem"/> class.
            /// </summary>
            /// <param name="sportTypesEnum">The sportTypesEnum<see cref="SportTypesEnum"/>.</param>
            public SportConfigItem(SportTypesEnum sportTypesEnum)
            {
                EquipmentSportType = 1;
                SportType = sportTypesEnum;
                SortIndex = 9999;
                Calibrationfactor = 1.0;
                Aerialresistance = 1.475;
                Rollingresistance = 0.007;
                Runningfactorweight = 1.5;
                Runningfactorweight = 0;
                Runningfactorspeed = 0.08;
                Runningfactorspeed = 0.0;
                Elevationdeadband = 2;
                Minspeedtocalculate = 2;
                Minpowertocalculate = 30;
                Mincadencetocalculate = 40;
                Minheartratetocalculate = 40;
                Minstepstocalculate = 80;
                Maxstepstocalculate = 220;
                Maxspeedtocalculate = 105;
                Maxpowertocalculate = 2000;
                Maxcadencetocalculate = 140;
                Maxheartratetocalculate = 200;
                WeightDevice = 17;
                Indoor = false;
                DefaultSpeedIndoor = 20;
                MinTimeForPOISearch = 900;
                PowerCalculation = true;
                StepCalculation = false;
                SegmentInverse = false;
                Runningmode = false;
                DescentOnly = false;
                AscentOnly = false;
                NordicSki = false;
                Intensity = IntensityEnum.medium;
                IntensityFactor = 1;
                IntensityCalculation = false;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SportConfigItem"/> class.
            /// </summary>
            public SportConfigItem()
            {
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the Icon.
            /// </summary>
            public Icon Icon => GetIconForSportType(SportType);

            /// <summary>
            /// The GetIconForSportType.
            /// </summary>
            /// <param name="sportType">The sportType<see cref="SportTypesEnum"/>.</param>
            /// <returns>The <see cref="Icon"/>.</returns>
            public static Icon GetIconForSportType(SportTypesEnum sportType)
            {
                switch (sportType)
                {
                    case SportTypesEnum.bicycle:
                        return Icon.icon_s_bike;
                    case SportTypesEnum.mountainbike:
                        return Icon.icon_mountainbike;
                    case SportTypesEnum.racingbicycle:
                        return Icon.icon_racingbike;
                    case SportTypesEnum.run:
                        return Icon.icon_running;
                    case SportTypesEnum.hike:
                        return Icon.icon_hike;
                    case SportTypesEnum.swim:
                        return Icon.icon_swim;
                    case SportTypesEnum.spinning:
                        return Icon.icon_spinning;
                    case SportTypesEnum.nordicwalking:
                        return Icon.icon_nordicwalking;
                    case SportTypesEnum.walking:
                        return Icon.icon_walking;
                    case SportTypesEnum.elliptical:
                        return Icon.icon_s_elleptical;
                    case SportTypesEnum.skating:
                        return Icon.icon_skating;
                    case SportTypesEnum.classicskiing:
                        return Icon.icon_s_crosscountryskiing;
                    case SportTypesEnum.skialpin:
                        return Icon.icon_skialpin;
                    case SportTypesEnum.motorbike:
                        return Icon.icon_motorbike;
                    case SportTypesEnum.car:
                        return Icon.icon_s_car;
                    case SportTypesEnum.horseriding:
                        return Icon.icon_s_horseriding;
                    case SportTypesEnum.inlineskating:
                        return Icon.icon_s_inlineskating;
                    case SportTypesEnum.snowshoeing:
                        return Icon.icon_s_snowshoeing;
                    case SportTypesEnum.iceskating:
                        return Icon.icon_s_iceskating;
                    case SportTypesEnum.kickbike:
                        return Icon.icon_s_kickbike;
                    case SportTypesEnum.golf:
                        return Icon.icon_s_golf;
                    case SportTypesEnum.snowboard:
                        return Icon.icon_s_snowboard;
                    case SportTypesEnum.other:
                        return Icon.icon_g_other;
                    default:
                        return Icon.icon_g_other;
                }
            }

            /// <summary>
            /// Gets or sets the SportType.
            /// </summary>
            public SportTypesEnum SportType { get; set; }

            /// <summary>
            /// Gets or sets the EquipmentSportType.
            /// </summary>
            public int EquipmentSportType { get; set; }

            /// <summary>
            /// Gets or sets the Calibrationfactor.
            /// </summary>
            public double Calibrationfactor { get; set; }

            /// <summary>
            /// Gets or sets the Aerialresistance.
            /// </summary>
            public double Aerialresistance { get; set; }

            /// <summary>
            /// Gets or sets the Rollingresistance.
            /// </summary>
            public double Rollingresistance { get; set; }

            /// <summary>
            /// Gets or sets the Runningfactorweight.
            /// </summary>
            public double Runningfactorweight { get; set; }

            /// <summary>
            /// Gets or sets the Runningfactorspeed.
            /// </summary>
            public double Runningfactorspeed { get; set; }

            /// <summary>
            /// Gets or sets the Elevationdeadband.
            /// </summary>
            public double Elevationdeadband { get; set; }

            /// <summary>
            /// Gets or sets the Minspeedtocalculate.
            /// </summary>
            public double Minspeedtocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Minpowertocalculate.
            /// </summary>
            public double Minpowertocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Mincadencetocalculate.
            /// </summary>
            public double Mincadencetocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Minstepstocalculate.
            /// </summary>
            public double Minstepstocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Maxstepstocalculate.
            /// </summary>
            public double Maxstepstocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Minheartratetocalculate.
            /// </summary>
            public double Minheartratetocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Maxspeedtocalculate.
            /// </summary>
            public double Maxspeedtocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Maxpowertocalculate.
            /// </summary>
            public double Maxpowertocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Maxcadencetocalculate.
            /// </summary>
            public double Maxcadencetocalculate { get; set; }

            /// <summary>
            /// Gets or sets the Maxheartratetocalculate.
            /// </summary>
            public double Maxheartratetocalculate { get; set; }

            /// <summary>
            /// Gets or sets the WeightDevice.
            /// </summary>
            public double WeightDevice { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether Indoor.
            /// </summary>
            public bool Indoor { get; set; }

            /// <summary>
            /// Gets or sets the DefaultSpeedIndoor.
            /// </summary>
            public double DefaultSpeedIndoor { get; set; }

            public double MinTimeForPOISearch { get; set; }

            public bool PowerCalculation { get; set; }

            public bool StepCalculation { get; set; }

            public bool SegmentInverse { get; set; }

            public bool Runningmode { get; set; }

            public bool DescentOnly { get; set; }

            public bool AscentOnly { get; set; }

            public bool NordicSki { get; set; }

            /// <summary>
            /// Gets or sets the Intensity.
            /// </summary>
            public IntensityEnum Intensity { get; set; }

            /// <summary>
            /// Gets or sets the IntensityFactor.
            /// </summary>
            public double IntensityFactor { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether IntensityCalculation.
            /// </summary>
            public bool IntensityCalculation { get; set; }

            /// <summary>
            /// Gets or sets the SortIndex.
            /// </summary>
            public int SortIndex { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// The CompareTo.
            /// </summary>
            /// <param name="other">The other<see cref="SportConfigItem"/>.</param>
            /// <returns>The <see cref="int"/>.</returns>
            public int CompareTo(SportConfigItem other)
            {
                if (other == null)
                {
                    return 1;
                }

                return SortIndex.CompareTo(other.SortIndex);
            }

            #endregion

            /// <summary>
            /// The ToString.
            /// </summary>
            /// <returns>The <see cref="string"/>.</returns>
            public override string ToString()
            {
                return SportType.ToString();
            }
        }

        /// <summary>
        /// Defines the <see cref="SportTypeComparer" />
        /// </summary>
        public class SportTypeComparer : IComparer<SportTypesEnum>
        {
            #region Fields

            /// <summary>
            /// Defines the sportConfig
            /// </summary>
            private readonly SportConfig sportConfig;

            #endregion

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="SportTypeComparer"/> class.
            /// </summary>
            /// <param name="sportConfig">The sportConfig<see cref="SportConfig"/>.</param>
            public SportTypeComparer(SportConfig sportConfig)
            {
                this.sportConfig = sportConfig;
            }

            #endregion

            #region Methods

            /// <summary>
            /// The Compare.
            /// </summary>
            /// <param name="x">The x<see cref="SportTypesEnum"/>.</param>
            /// <param name="y">The y<see cref="SportTypesEnum"/>.</param>
            /// <returns>The <see cref="int"/>.</returns>
            public int Compare(SportTypesEnum x, SportTypesEnum y)
            {
                return sportConfig[x].CompareTo(sportConfig[y]);
            }

            #endregion
        }

        public enum IntensityEnum
        {
            low = 65,
            medium = 75,
            high = 85
        }
    }
}
