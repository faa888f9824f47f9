/*
 * Wire models for three areas, each in its own namespace: activity upload and its result, news
 * feed entries, and activity pictures.
 */
using System.Collections.Generic;

namespace EvsaTra.Api.Models.Activity
{
    /// <summary>
    /// Carries the same Activity and Data as ImportActivityV3Dto but without its Share flag;
    /// IEvsatraRestApi.PostActivityAsync posts it.
    /// </summary>
    public class RestActivityWrapper
    {
        public ActivityInfo Activity { get; set; }
        public ICollection<ImportActivityItemDto> Data { get; set; }
    }

    /// <summary>
    /// Returned by PostActivityAsync; it mixes required values with nullable ones such as
    /// Kcal_estimated, Temp and WindDeg, which may be absent.
    /// </summary>
    public class ActivityViewResult
    {
        public string AcId { get; set; }
        public string Name { get; set; }
        public string Fk_EqId { get; set; }
        public string ImportDevice { get; set; }
        public int ConditionValue { get; set; }
        public double avgspeed { get; set; }
        public double ascelevation { get; set; }
        public double dscelevation { get; set; }
        public double PreviewDistance { get; set; }
        public int timepause { get; set; }
        public int timeinmotion { get; set; }
        public double? Kcal_estimated { get; set; }
        public double? powertoweight { get; set; }
        public double? powertoweight_estimated { get; set; }
        public double? Temp { get; set; }
        public double? WindDeg { get; set; }
        public double sumsteps { get; set; }
    }
}

namespace EvsaTra.Api.Models.Feed
{
    /// <summary>
    /// StartTimeEpoch is a long and Duration a TimeSpan; ResultActivity3 holds the media items,
    /// each with a relative URL.
    /// </summary>
    public class Feed
    {
        public string ActivityId { get; set; }
        public bool ActivityOwner { get; set; }
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ProfilePictureRelUrl { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public int SportType { get; set; }
        public long StartTimeEpoch { get; set; }
        public string EquipmentName { get; set; }
        public double DistanceKm { get; set; }
        public System.TimeSpan Duration { get; set; }
        public double PreviewAscElevation { get; set; }
        public List<FeedMediaItem> ResultActivity3 { get; set; }
    }

    public class FeedMediaItem
    {
        public string RelUrl { get; set; }
    }
}

namespace EvsaTra.Api.Models.Image
{
    /// <summary>
    /// The fields line up with IEvsatraRestApi.PostActivityImage: Acid for the route,
    /// DateTimeOriginal, Latitude, Longitude and Metadata as parts, and PictureBytes for the
    /// StreamPart.
    /// </summary>
    public class RestPicture
    {
        public string Acid { get; set; }
        public byte[] PictureBytes { get; set; }
        public string PictureFileName { get; set; }
        public string DateTimeOriginal { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string Metadata { get; set; }
    }
}
