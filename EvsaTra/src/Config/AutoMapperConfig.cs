/*
 * Builds the AutoMapper configuration that converts server activity results and user DTOs into
 * local records and view models, and the reverse for profile, registration and feedback data.
 * Configure registers inline maps first and then adds three named profiles to the same
 * configuration. The extension method at the end is chained into the
 * UserInfoDto-to-UserProfileModel map so that editing-state members of the destination are
 * skipped.
 */
using AutoMapper;
using ZiP.App.Mvvm.Models.Base;
using System;
using EvsaTra.Api;
using EvsaTra.Api.Models;
using EvsaTra.Api.Models.Activity;
using EvsaTra.Api.Models.Image;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using EvsaTra.Models;
using EvsaTra.ViewModels.User;

namespace EvsaTra.Config
{
    [Preserve(AllMembers = true)]
    public static class AutoMapperConfig
    {
        /// <summary>
        /// Each call builds and returns a new configuration containing every map below.
        /// </summary>
        public static MapperConfiguration Configure()
        {
            return new MapperConfiguration(cfg =>
            {
                // A downloaded activity becomes an already completed, synced and not deleted
                // record, and RecorededOnDevice is true whenever ImportDevice is non-null. Id,
                // UserId and both update timestamps are ignored, so they keep whatever the
                // destination already holds. Pause and TimeInMotion are ignored while their raw
                // counterparts are mapped. Distance is scaled by 1000, so a PreviewDistance of
                // 12.5 becomes 12500. The Convert.ToInt32 call on sumsteps can throw if the value
                // falls outside the Int32 range.
                cfg.CreateMap<ActivityViewResult, Activity>()
                    .ForMember(x => x.RemoteId, exp => exp.MapFrom(x => x.AcId))
                    .ForMember(x => x.IsCompleted, exp => exp.MapFrom(x => true))
                    .ForMember(x => x.UserId, exp => exp.Ignore())
                    .ForMember(x => x.EquipmentId, exp => exp.MapFrom(x => x.Fk_EqId))
                    .ForMember(x => x.SportTypeRaw, exp => exp.Ignore())
                    .ForMember(x => x.IsSync, exp => exp.MapFrom(x => true))
                    .ForMember(x => x.RecorededOnDevice, exp => exp.MapFrom(x => x.ImportDevice != null))
                    .ForMember(x => x.Id, exp => exp.Ignore())
                    .ForMember(x => x.Condition, exp => exp.MapFrom(x => x.ConditionValue))
                    .ForMember(x => x.AverageSpeed, exp => exp.MapFrom(x => x.avgspeed))
                    .ForMember(x => x.Ascend, exp => exp.MapFrom(x => x.ascelevation))
                    .ForMember(x => x.Descend, exp => exp.MapFrom(x => x.dscelevation))
                    .ForMember(x => x.IsDeleted, exp => exp.MapFrom(x => false))
                    .ForMember(x => x.ClientLastUpdated, exp => exp.Ignore())
                    .ForMember(x => x.LastUpdated, exp => exp.Ignore())
                    .ForMember(x => x.Distance, exp => exp.MapFrom(x => x.PreviewDistance * 1000))
                    .ForMember(x => x.PauseRaw, exp => exp.MapFrom(x => x.timepause))
                    .ForMember(x => x.TimeInMotionRaw, exp => exp.MapFrom(x => x.timeinmotion))
                    .ForMember(x => x.Pause, exp => exp.Ignore())
                    .ForMember(x => x.TimeInMotion, exp => exp.Ignore())
                    .ForMember(x => x.KcalEstimated, exp => exp.MapFrom(x => x.Kcal_estimated))
                    .ForMember(x => x.PowerToWeightRatio, exp => exp.MapFrom(x => x.powertoweight))
                    .ForMember(x => x.PowerToWeightRatio_Estimated, exp => exp.MapFrom(x => x.powertoweight_estimated))
                    .ForMember(x => x.Temperature, exp => exp.MapFrom(x => x.Temp))
                    .ForMember(x => x.WindDirection, exp => exp.MapFrom(x => x.WindDeg))
                    .ForMember(x => x.TotalSteps, exp => exp.MapFrom(x => Convert.ToInt32(x.sumsteps)));

                // Duration is FinishTime minus StartTime and turns negative if the finish precedes
                // the start. StartDate and Start both take the start converted to local time with
                // the offset dropped, so the recording shows the device's local clock time.
                cfg.CreateMap<Activity, RecordingItem>()
                    .ForMember(x => x.Duration, exp => exp.MapFrom(x => x.FinishTime - x.StartTime))
                    .ForMember(x => x.StartDate, exp => exp.MapFrom(x => x.StartTime.ToLocalTime().DateTime))
                    .ForMember(x => x.Start, exp => exp.MapFrom(x => x.StartTime.ToLocalTime().DateTime))
                    .ForMember(x => x.Stop, exp => exp.MapFrom(x => x.FinishTime.ToLocalTime().DateTime))
                    .ForMember(x => x.Distance, exp => exp.MapFrom(x => x.Distance));

                // No member options are given, so only members whose names match are copied.
                cfg.CreateMap<ActivityMedia, RestPicture>();

                // Account and subscription fields are ignored when building the DTO from the
                // profile. The picture source and VO2 values are copied across under their
                // differing DTO names.
                cfg.CreateMap<UserProfileModel, UserInfoDto>()
                    .ForMember(x => x.UserName, exp => exp.Ignore())
                    .ForMember(x => x.Size, exp => exp.MapFrom(x => x.Size))
                    .ForMember(x => x.HasRegistered, exp => exp.Ignore())
                    .ForMember(x => x.BirthDate, exp => exp.Ignore())
                    .ForMember(x => x.LoginProvider, exp => exp.Ignore())
                    .ForMember(x => x.ProfilePictureRelUrl, exp => exp.MapFrom(x => x.ProfilePictureSource))
                    .ForMember(x => x.UserAboType, exp => exp.Ignore())
                    .ForMember(x => x.UserAboTypeString, exp => exp.Ignore())
                    .ForMember(x => x.UserAboEndDate, exp => exp.Ignore())
                    .ForMember(x => x.VO2max, exp => exp.MapFrom(x => x.VO2));


                // This maps the reverse direction, renaming the picture and VO2 members back.
                // EmailConfirmed and the destination's editing-state members are skipped.
                cfg.CreateMap<UserInfoDto, UserProfileModel>()
                    .IgnoreEditableAndValidatableBaseProperties()
                    .ForMember(x => x.ProfilePictureSource, exp => exp.MapFrom(x => x.ProfilePictureRelUrl))
                    .ForMember(x => x.VO2, exp => exp.MapFrom(x => x.VO2max))
                    .ForMember(x => x.BirthDate, exp => exp.MapFrom(x => x.BirthDate))
                    .ForMember(x => x.EmailConfirmed, exp => exp.Ignore());

                cfg.CreateMap<UserProfileModel, UserUpdateDto>();

                // ConfirmPassword is filled from Password, so the DTO always carries a
                // confirmation equal to the entered password.
                cfg.CreateMap<UserRegisterModel, UserRegisterDto>()
                    .ForMember(x => x.Firstname, exp => exp.MapFrom(x => x.FirstName))
                    .ForMember(x => x.Lastname, exp => exp.MapFrom(x => x.LastName))
                    .ForMember(x => x.ConfirmPassword, exp => exp.MapFrom(x => x.Password));
                cfg.CreateMap<FeedBackModel, UserFeedback>();

                // The profiles are added after the inline maps, into the same configuration.
                cfg.AddProfile<FieldTestingProfile>();
                cfg.AddProfile<EquipmentProfile>();
                
                cfg.AddProfile<ActivityProfile>();
            });
        }

        /// <summary>
        /// Restricted to destinations deriving from EditableAndValidatableBase. Mapping into an
        /// existing model then leaves HasErrors, IsChanged and IsEditing untouched. Configuration
        /// validation also will not report them as unmapped.
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreEditableAndValidatableBaseProperties<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> mapping)
            where TDestination : EditableAndValidatableBase
        {
            return mapping
                .ForMember(
                    e => e.HasErrors,
                    c => c.Ignore())
                .ForMember(
                    e => e.IsChanged,
                    c => c.Ignore())
                .ForMember(
                    e => e.IsEditing,
                    c => c.Ignore());
        }
    }
}
