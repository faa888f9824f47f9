/*
 * Plain data-transfer classes for the user account, activity upload and sync, and equipment calls;
 * they hold no logic and only give shape to the JSON that travels to and from the backend. Read
 * and write shapes for the user differ: UserInfoDto is the full profile, while UserUpdateDto and
 * UserRegisterDto carry narrower or differently typed fields. Activity points come in two shapes,
 * ImportActivityItemDto with a numeric Timestamp and a fixed position, and ActivityWayPointDto
 * with a DateTimeOffset and nullable readings.
 */
using System;
using System.Collections.Generic;
using SportPortal.Core.User;

namespace EvsaTra.Api
{
    /// <summary>
    /// Gender is a plain int here, whereas UserRegisterDto uses the Gender enum; BirthDate and the
    /// performance values are nullable, so a profile can leave them empty.
    /// </summary>
    public class UserInfoDto
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime? BirthDate { get; set; }
        public int Gender { get; set; }
        public int Weight { get; set; }
        public double? Size { get; set; }
        public int? MaxHeartRate { get; set; }
        public int? InseamLength { get; set; }
        public int? FTP { get; set; }
        public int? VO2max { get; set; }
        public int? IAS { get; set; }
        public bool HasRegistered { get; set; }
        public string LoginProvider { get; set; }
        public string ProfilePictureRelUrl { get; set; }
        public int UserAboType { get; set; }
        public string UserAboTypeString { get; set; }
        public DateTime? UserAboEndDate { get; set; }
    }

    /// <summary>
    /// BirthDate is not nullable here, so a body that omits it deserializes to DateTime.MinValue
    /// rather than null. PictureContentBase64 carries picture bytes as Base64 text inside the JSON
    /// body instead of as a separate multipart part.
    /// </summary>
    public class UserUpdateDto
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime BirthDate { get; set; }
        public int Gender { get; set; }
        public int Weight { get; set; }
        public double? Size { get; set; }
        public int? MaxHeartRate { get; set; }
        public int? InseamLength { get; set; }
        public int? FTP { get; set; }
        public int? VO2 { get; set; }
        public int? IAS { get; set; }
        public string PictureContentBase64 { get; set; }
    }

    /// <summary>
    /// Gender uses the enum from SportPortal.Core.User rather than the int used by the other user
    /// DTOs; BirthDate and Weight are non-nullable and default to DateTime.MinValue and 0 when
    /// unset.
    /// </summary>
    public class UserRegisterDto : IRegisterModel
    {
        public string UserName { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public DateTime BirthDate { get; set; }
        public Gender Gender { get; set; }
        public int Weight { get; set; }
        public string UserSource { get; set; }
    }

    /// <summary>
    /// Combines an explicit ActivityIdList with a From/To time window and a MaxActivities count;
    /// both bounds are DateTimeOffset values, so their offset travels with them.
    /// </summary>
    public class SyncActivityDto
    {
        public ICollection<string> ActivityIdList { get; set; }
        public DateTimeOffset From { get; set; }
        public DateTimeOffset To { get; set; }
        public int MaxActivities { get; set; }
    }

    public class ImportActivityV3Dto
    {
        public ActivityInfo Activity { get; set; }
        public bool Share { get; set; }
        public ICollection<ImportActivityItemDto> Data { get; set; }
    }

    /// <summary>
    /// Lat, Lon, Distance, Elevation and Speed are non-nullable, so a point without a fix or
    /// reading serializes as 0; only cadence, steps, heart rate and power can be left out as null.
    /// </summary>
    public class ImportActivityItemDto
    {
        public long Timestamp { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Distance { get; set; }
        public double Elevation { get; set; }
        public double Speed { get; set; }
        public double? Cadence { get; set; }
        public double? Steps { get; set; }
        public double? Heartrate { get; set; }
        public double? Power { get; set; }
    }

    /// <summary>
    /// Unlike ImportActivityItemDto, position, elevation and speed are nullable here, and the time
    /// is a DateTimeOffset instead of a long.
    /// </summary>
    public class ActivityWayPointDto
    {
        public DateTimeOffset TimeStamp { get; set; }
        public double? Lat { get; set; }
        public double? Lon { get; set; }
        public double Distance { get; set; }
        public double? Elevation { get; set; }
        public double? Speed { get; set; }
        public double? Cadence { get; set; }
        public double? Heartrate { get; set; }
        public double? Steps { get; set; }
    }

    public class EquipmentDto
    {
        public string Id { get; set; }
        public string EquipmentName { get; set; }
        public string Manufacturer { get; set; }
        public double Weight { get; set; }
        public int EquipmentSportType { get; set; }
        public string PreviewImage { get; set; }
        public bool IsDefaultData { get; set; }
        public bool IsFieldTestEquipment { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IsDeleted lets a returned list contain items already marked deleted, so callers that
        /// show equipment may need to filter on it.
        /// </summary>
        public ICollection<string> Flags { get; set; }
    }

    /// <summary>
    /// Refers to equipment by EquipmentId instead of embedding an EquipmentDto; Duration is a
    /// double whose unit is set by the server.
    /// </summary>
    public class EquipmentStatisticsDto
    {
        public string EquipmentId { get; set; }
        public double Distance { get; set; }
        public double Duration { get; set; }
        public double AscElevation { get; set; }
        public double DscElevation { get; set; }
    }

    public class ComponentType
    {
    }
}
