/*
 * Configures AutoMapper conversions between API transfer objects and persistence models. The first
 * map turns an ActivityDto into an Activity. Along the way it rescales distance, fills missing
 * nullable figures with zero, and marks the result as completed, synced and not deleted. Keys,
 * user and timing members are left for the caller to set. The second map turns each stored
 * ActivityPosition into an ImportActivityItemDto, rounding its numbers. Its optional sensor
 * readings are copied only when present.
 */
using System;
using AutoMapper;
using EvsaTra.Api;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using ActivityPosition = EvsaTra.Common.Persistence.Model.ActivityPosition;
using ImportActivityItemDto = EvsaTra.Api.ImportActivityItemDto;
using Math = System.Math;

namespace EvsaTra.Config
{
    /// <summary>
    /// AutoMapper finds this profile and runs the constructor once to register both maps.
    /// </summary>
    public class ActivityProfile : Profile
    {
        public ActivityProfile()
        {
            // Distance is multiplied by 1000, so 12.5 becomes 12500. RecorededOnDevice is true
            // exactly when ImportDevice is non-null. Members marked Ignore keep whatever the
            // destination already holds, so Id and UserId must be assigned after mapping.
            CreateMap<ActivityDto, Activity>()
                .ForMember(x => x.RemoteId, opt => opt.MapFrom(x => x.Acid))
                .ForMember(x => x.StartTime, opt => opt.MapFrom(x => x.StartDate))
                .ForMember(x => x.FinishTime, opt => opt.MapFrom(x => x.EndDate))
                .ForMember(x => x.Distance, opt => opt.MapFrom(x => x.Distance * 1000))
                .ForMember(x => x.SportType, opt => opt.MapFrom(x => x.SportType))
                .ForMember(x => x.IsCompleted, exp => exp.MapFrom(x => true))
                .ForMember(x => x.UserId, exp => exp.Ignore())
                .ForMember(x => x.EquipmentId, exp => exp.MapFrom(x => x.EquipmentId))
                .ForMember(x => x.SportTypeRaw, exp => exp.Ignore())
                .ForMember(x => x.IsSync, exp => exp.MapFrom(x => true))
                .ForMember(x => x.RecorededOnDevice, exp => exp.MapFrom(x => x.ImportDevice != null))
                .ForMember(x => x.Id, exp => exp.Ignore())
                .ForMember(x => x.Condition, exp => exp.MapFrom(x => x.Condition))
                .ForMember(x => x.AverageSpeed, exp => exp.MapFrom(x => x.Avgspeed.GetValueOrDefault()))
                .ForMember(x => x.Ascend, exp => exp.MapFrom(x => x.AscElevation.GetValueOrDefault()))
                .ForMember(x => x.Descend, exp => exp.MapFrom(x => x.DscElevation.GetValueOrDefault()))
                .ForMember(x => x.IsDeleted, exp => exp.MapFrom(x => false))
                .ForMember(x => x.ClientLastUpdated, exp => exp.Ignore())
                .ForMember(x => x.LastUpdated, exp => exp.Ignore())
                .ForMember(x => x.Pause, exp => exp.Ignore())
                .ForMember(x => x.PauseRaw, exp => exp.MapFrom(x => x.Timepause.GetValueOrDefault()))
                .ForMember(x => x.TimeInMotionRaw, exp => exp.MapFrom(x => x.Timeinmotion.GetValueOrDefault()))
                .ForMember(x => x.TimeInMotion, exp => exp.Ignore())
                .ForMember(x => x.KcalEstimated, exp => exp.MapFrom(x => x.Kcal_estimated))
                .ForMember(x => x.PowerToWeightRatio, exp => exp.MapFrom(x => x.Powertoweight))
                .ForMember(x => x.PowerToWeightRatio_Estimated, exp => exp.MapFrom(x => x.Powertoweight_estimated))
                .ForMember(x => x.Temperature, exp => exp.MapFrom(x => x.Temp))
                .ForMember(x => x.WindDirection, exp => exp.MapFrom(x => x.Winddeg))
                .ForMember(x => x.TotalSteps,
                    exp =>
                    {
                        // Condition runs after the source is resolved. When Sumsteps is null,
                        // TotalSteps keeps its existing destination value instead of becoming 0.
                        exp.Condition(x => x.Sumsteps.HasValue);
                        exp.MapFrom(x => System.Convert.ToInt32(x.Sumsteps.GetValueOrDefault()));
                    });

            // Timestamp becomes whole Unix seconds. Elevation and Speed are rounded to whole
            // numbers using Math.Round's default midpoint-to-even rule, so 2.5 becomes 2 and 3.5
            // becomes 4.
            CreateMap<ActivityPosition, ImportActivityItemDto>()
                .ForMember(x => x.Timestamp, opt => opt.MapFrom(x => x.Timestamp.ToUnixTimeSeconds()))
                .ForMember(x => x.Elevation, opt => opt.MapFrom(x => Math.Round(x.Elevation)))
                .ForMember(x => x.Speed, opt => opt.MapFrom(x => Math.Round(x.Speed)))
                .ForMember(x => x.Cadence, exp =>
                {
                    // PreCondition is checked before MapFrom, so Cadence.Value is never read when
                    // Cadence is null; the member is simply left unset. Values keep two decimals,
                    // e.g. 87.456 becomes 87.46.
                    exp.PreCondition(x => x.Cadence.HasValue);
                    exp.MapFrom(x => Math.Round(x.Cadence.Value, 2));
                })
                .ForMember(x => x.Steps, exp =>
                {
                    // Same null guard and two-decimal rounding as Cadence.
                    exp.PreCondition(x => x.Steps.HasValue);
                    exp.MapFrom(x => Math.Round(x.Steps.Value, 2));
                })
                .ForMember(x => x.Heartrate, exp =>
                {
                    // Same null guard and two-decimal rounding as Cadence.
                    exp.PreCondition(x => x.Heartrate.HasValue);
                    exp.MapFrom(x => Math.Round(x.Heartrate.Value, 2));
                })
                .ForMember(x => x.Power, exp =>
                {
                    // Same null guard and two-decimal rounding as Cadence.
                    exp.PreCondition(x => x.Power.HasValue);
                    exp.MapFrom(x => Math.Round(x.Power.Value, 2));
                });
        }
    }
}
