// Stands in for the training portal's storage: everything posted is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using EvsaTra.Api;
using EvsaTra.Api.Models.Feed;

namespace EvsaTra.Server
{
    public class User
    {
        public UserInfoDto Info;
        public string Password;
    }

    public class Store
    {
        public readonly List<User> Users = new();
        public readonly Dictionary<string, (User User, DateTime Expires)> AccessTokens = new();
        public readonly Dictionary<string, User> RefreshTokens = new();
        public readonly List<ActivityDto> Activities = new();
        public readonly List<(string Acid, string RelUrl)> ActivityMedia = new();
        public readonly Dictionary<string, (byte[] Bytes, string Type)> Media = new();
        public readonly List<(string UserId, EquipmentDto Dto)> Equipments = new();
        public readonly List<(string UserId, string Text)> Feedback = new();
        public readonly List<FieldTestDto> FieldTests = new();
        public readonly HashSet<(Guid Test, string UserId)> Members = new();
        public readonly List<ComponentTestDto> ComponentTests = new();
        public readonly List<(Guid Ct, bool Custom, AttributeValueDto V)> Values = new();
        public readonly List<TestGoalResultDto> Results = new();
        public readonly List<ProConDto> ProCons = new();
        public readonly List<ComponentTestCommentDto> Comments = new();
        public readonly List<(Guid Test, FieldTestMediaDto M)> TestMedia = new();
        public readonly List<ComponentAttributeDto> Attributes = new();
        public readonly List<ComponentTypeDto> Types = new();

        public Store()
        {
            foreach (var (name, type) in new[] { ("Manufacturer", ComponentAttributeType.FreeText), ("Model", ComponentAttributeType.FreeText), ("ModelYear", ComponentAttributeType.Integer), ("Weight", ComponentAttributeType.Type_Float) })
            {
                Attributes.Add(new ComponentAttributeDto { Id = Guid.NewGuid(), Name = name, ShortName = name, Type = type, Unit = name == "Weight" ? "g" : "" });
            }

            foreach (var (name, goals) in new[] { ("Overview", new[] { "Overall impression" }), ("Frame", new[] { "Stiffness", "Comfort" }), ("Fork", new[] { "Response" }), ("Brakes", new[] { "Stopping power", "Modulation" }) })
            {
                Types.Add(new ComponentTypeDto
                {
                    Id = Guid.NewGuid(), Name = name, IsVirtual = name == "Overview", Attributes = Attributes,
                    TestGoals = goals.Select(g => new TestGoalDto { Id = Guid.NewGuid(), Name = g, Type = TestGoalType.Rating }).ToList()
                });
            }
        }

        public static string NewKey() => Guid.NewGuid().ToString("N");

        public string SaveMedia(byte[] bytes, string type)
        {
            var id = NewKey();
            Media[id] = (bytes, type ?? "application/octet-stream");
            return "/media/" + id;
        }

        public User UserFor(string token) => token != null && AccessTokens.TryGetValue(token, out var t) && t.Expires > DateTime.UtcNow ? t.User : null;

        public ActivityDto Import(User me, ActivityInfo info, ICollection<ImportActivityItemDto> data, bool share)
        {
            var p = (data ?? new List<ImportActivityItemDto>()).OrderBy(x => x.Timestamp).ToList();
            var steps = Enumerable.Range(1, Math.Max(0, p.Count - 1)).ToList();
            var start = p.Count > 0 ? DateTimeOffset.FromUnixTimeSeconds(p[0].Timestamp) : DateTimeOffset.UtcNow;
            var total = p.Count > 0 ? (int)(p[^1].Timestamp - p[0].Timestamp) : 0;
            var moving = steps.Where(i => p[i].Speed > 0).Sum(i => (int)(p[i].Timestamp - p[i - 1].Timestamp));
            var rises = steps.Select(i => p[i].Elevation - p[i - 1].Elevation).ToList();
            var km = p.Count > 0 ? p.Max(x => x.Distance) / 1000 : 0;
            var sport = info?.SportType ?? 99;
            var a = new ActivityDto
            {
                Acid = NewKey(), UserId = me.Info.Id, Name = info?.Name, Comment = info?.Comment, EquipmentId = info?.Fk_EqId,
                ImportDevice = info?.ImportDevice, Condition = info?.ConditionValue ?? 0, Indoor = info?.Indoor ?? false, IsPublic = share,
                SportType = sport >= 1 && sport <= 22 ? (SportTypesEnum)(sport - 1) : SportTypesEnum.Other,
                StartDate = start, EndDate = start.AddSeconds(total), Timetotal = total, Timeinmotion = moving, Timepause = total - moving,
                Duration = TimeSpan.FromSeconds(total).ToString(), Distance = km, Avgspeed = moving > 0 ? km / (moving / 3600.0) : 0,
                AscElevation = rises.Where(d => d > 0).Sum(), DscElevation = -rises.Where(d => d < 0).Sum(), HasGps = p.Any(x => x.Lat != 0 || x.Lon != 0),
                Points = p.Select(x => new ActivityWayPointDto
                {
                    TimeStamp = DateTimeOffset.FromUnixTimeSeconds(x.Timestamp), Lat = x.Lat, Lon = x.Lon, Distance = x.Distance,
                    Elevation = x.Elevation, Speed = x.Speed, Cadence = x.Cadence, Heartrate = x.Heartrate, Steps = x.Steps
                }).ToList()
            };
            Activities.Add(a);
            return a;
        }

        public Feed ToFeed(ActivityDto a, User me)
        {
            var owner = Users.FirstOrDefault(u => u.Info.Id == a.UserId)?.Info;
            return new Feed
            {
                ActivityId = a.Acid, ActivityOwner = a.UserId == me.Info.Id, UserId = a.UserId, FirstName = owner?.FirstName, LastName = owner?.LastName,
                ProfilePictureRelUrl = owner?.ProfilePictureRelUrl, Name = a.Name, Comment = a.Comment,
                SportType = a.SportType == SportTypesEnum.Other ? 99 : (int)a.SportType + 1, StartTimeEpoch = a.StartDate.ToUnixTimeSeconds(),
                EquipmentName = Equipments.FirstOrDefault(e => e.Dto.Id == a.EquipmentId).Dto?.EquipmentName,
                // The feed page shows DistanceKm through the distance key figure, which takes metres.
                DistanceKm = (a.Distance ?? 0) * 1000, Duration = TimeSpan.FromSeconds(a.Timetotal ?? 0), PreviewAscElevation = a.AscElevation ?? 0,
                ResultActivity3 = ActivityMedia.Where(m => m.Acid == a.Acid).Select(m => new FeedMediaItem { RelUrl = m.RelUrl }).ToList()
            };
        }

        public bool Visible(FieldTestDto f, User me) => f.UserId == me.Info.Id || Members.Contains((f.Id, me.Info.Id));

        public FieldTestDto Fill(FieldTestDto f)
        {
            f.ComponentTests = ComponentTests.Where(c => c.FieldTestId == f.Id).Select(Fill).ToList();
            return f;
        }

        public ComponentTestDto Fill(ComponentTestDto c)
        {
            c.Technical = Values.Where(v => v.Ct == c.Id && !v.Custom).Select(v => v.V).ToList();
            c.Customization = Values.Where(v => v.Ct == c.Id && v.Custom).Select(v => v.V).ToList();
            c.Goals = Results.Where(r => r.ComponentTestId == c.Id).ToList();
            c.Pros = ProCons.Where(p => p.ComponentTestId == c.Id && p.Type == ProConType.Pro).ToList();
            c.Cons = ProCons.Where(p => p.ComponentTestId == c.Id && p.Type == ProConType.Con).ToList();
            c.Media = new List<FieldTestMediaDto>();
            c.Comments = new List<ComponentTestCommentDto>();
            return c;
        }

        public ComponentTestDto AddComponentTest(Guid fieldTestId, Guid typeId, string userId, bool isDefault, params (string ShortName, object Value)[] technical)
        {
            var c = new ComponentTestDto { Id = Guid.NewGuid(), FieldTestId = fieldTestId, ComponentTypeId = typeId, UserId = userId, IsDefault = isDefault, Indate = DateTimeOffset.Now };
            ComponentTests.Add(c);
            foreach (var (shortName, value) in technical)
            {
                var key = Attributes.First(a => a.ShortName == shortName).Id;
                Values.Add((c.Id, false, new AttributeValueDto { Id = Guid.NewGuid(), Key = key, Value = value, ChangeDate = DateTimeOffset.Now, UserId = userId }));
            }

            return c;
        }
    }
}
