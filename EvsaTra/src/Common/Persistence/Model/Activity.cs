/*
 * Holds one recorded activity as a SQLite row through sqlite-net attributes: a string primary key,
 * summary metrics, sync and deletion flags, and many nullable measurements. Enum and TimeSpan
 * values are exposed through int-backed properties so they are stored as plain integer columns,
 * while media and position lists live only in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using EvsaTra.Core;
using SQLite;

namespace EvsaTra.Common.Persistence.Model
{
    public class Activity : ISyncableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// The string Id is the row's primary key, so two activities with the same Id map to one
        /// row.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public bool IsCompleted { get; set; }
        public string UserId { get; set; }
        public string EquipmentId { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset FinishTime { get; set; }
        public string Name { get; set; }
        public string RemoteId { get; set; }
        /// <summary>
        /// Reads and writes SportTypeRaw by casting; an int with no matching enum member still
        /// casts, giving an unnamed enum value rather than an error.
        /// </summary>
        public SportTypesEnum SportType { get => (SportTypesEnum)SportTypeRaw; set => SportTypeRaw = (int)value; }
        public int SportTypeRaw { get; set; }
        public bool IsSync { get; set; }
        public bool RecorededOnDevice { get; set; }

        /// <summary>
        /// Ignore keeps Media out of the table's columns, so saving an Activity does not store this
        /// list, and on a row read back it is null.
        /// </summary>
        [Ignore]
        public IList<ActivityMedia> Media { get; set; }

        /// <summary>
        /// Positions is excluded the same way, so a read row carries no positions.
        /// </summary>
        [Ignore]
        public IList<ActivityPosition> Positions { get; set; }

        public double Ascend { get; set; }
        public double Distance { get; set; }
        public double Descend { get; set; }
        public double AverageSpeed { get; set; }
        public string Comment { get; set; }

        public int Condition { get; set; }
        public double? MaxElevation { get; set; }

        public double? MinElevation { get; set; }

        public bool IsDeleted { get; set; }
        public DateTimeOffset LastUpdated { get; set; }
        public DateTimeOffset ClientLastUpdated { get; set; }


        public int PauseRaw { get; set; }
        public int TimeInMotionRaw { get; set; }

        /// <summary>
        /// Pause persists whole seconds: setting 90.7 seconds writes PauseRaw 90 because the cast
        /// drops the fraction toward zero, and reading returns exactly 00:01:30.
        /// </summary>
        public TimeSpan Pause { get => TimeSpan.FromSeconds(PauseRaw); set => PauseRaw = (int)value.TotalSeconds; }
        /// <summary>
        /// TimeInMotion truncates the same way, so 45.9 seconds is stored as 45 and any sub-second
        /// part is lost.
        /// </summary>
        public TimeSpan TimeInMotion { get => TimeSpan.FromSeconds(TimeInMotionRaw); set => TimeInMotionRaw = (int)value.TotalSeconds; }

        public double? MaxSpeed { get; set; }

        public double? Kcal { get; set; }
        public double? KcalEstimated { get; set; }

        public double? AvgPower { get; set; }
        public double? NormalizedPower { get; set; }
        public double? MaxPower { get; set; }
        public double? MaxPower_20min { get; set; }

        public double? MaxPower_estimated { get; set; }
        public double? MaxPower_20min_estimated { get; set; }

        public double? PowerInMotion { get; set; }
        public double? Power_Estimated { get; set; }
        public double? NormalizedPower_Estimated { get; set; }
        public double? PowerInMotion_Estimated { get; set; }
        public double? PowerToWeightRatio { get; set; }

        public double? PowerToWeightRatio_Estimated { get; set; }
        public double? Intensity { get; set; }
        public double? Temperature { get; set; }
        public double? WindSpeed { get; set; }
        public double? WindDirection { get; set; }
        public double? AvgHeartRate { get; set; }
        public double? MaxHeartRate { get; set; }
        public bool Indoor { get; set; }

        public double? Gradient { get; set; }
        
        public double? IF { get; set; }
        
        public double? IF_estimated { get; set; }
        
        public double? TSS { get; set; }

        public double? TSS_estimated { get; set; }

        public bool PowermeterExists { get; set; }

        public double? AvgCadence { get; set; }
        public double? MaxCadence { get; set; }
        public double? SumCadence { get; set; }
        public double? DistPerCadence { get; set; }
        public double? CadenceInMotion { get; set; }
        public int? TotalSteps { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
