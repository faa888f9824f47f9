// Stands in for the training portal's web API: token endpoint, account, activities, news feed, equipment and plain web pages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using EvsaTra.Api;
using EvsaTra.Api.Models;
using EvsaTra.Api.Models.Activity;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace EvsaTra.Server
{
    public static partial class EvsaTraServer
    {
        const string SessionCookie = "EvsaTra.Session";

        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII=");

        static bool Same(string a, string b) => a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        static User Me(HttpContext c) => (User)c.Items["user"];

        static IResult Found(object o) => o == null ? Results.NotFound() : Results.Ok(o);

        static IResult Done(bool ok) => ok ? Results.Ok() : Results.NotFound();

        /// <summary>Builds the replacement; settings: --urls, EVSATRA_FIELD_TESTERS (user names), EVSATRA_TOKEN_SECONDS.</summary>
        public static WebApplication Create(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNameCaseInsensitive = false);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }

            var store = new Store();
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var gate = new SemaphoreSlim(1, 1);
            var fieldTesters = (app.Configuration["EVSATRA_FIELD_TESTERS"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var tokenSeconds = int.TryParse(app.Configuration["EVSATRA_TOKEN_SECONDS"], out var s) ? s : 3600;

            app.Use(async (ctx, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    var path = ctx.Request.Path;
                    if (path.StartsWithSegments("/api") && !path.StartsWithSegments("/api/account/register"))
                    {
                        var header = ctx.Request.Headers.Authorization.ToString();
                        var user = store.UserFor(header.StartsWith("Bearer ") ? header[7..] : null);
                        if (user == null)
                        {
                            ctx.Response.StatusCode = 401;
                            return;
                        }

                        ctx.Items["user"] = user;
                    }

                    await next();
                }
                finally
                {
                    gate.Release();
                }
            });

            app.MapPost("/token", async (HttpRequest r) =>
            {
                var f = await r.ReadFormAsync();
                string grant = f["grant_type"], name = f["username"], refresh = f["refresh_token"];
                var user = grant == "password" ? store.Users.FirstOrDefault(u => (Same(u.Info.UserName, name) || Same(u.Info.Email, name)) && u.Password == f["password"])
                    : grant == "refresh_token" && refresh != null && store.RefreshTokens.Remove(refresh, out var owner) ? owner : null;
                if (user == null)
                {
                    return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                }

                string access = Store.NewKey(), renew = Store.NewKey();
                store.AccessTokens[access] = (user, DateTime.UtcNow.AddSeconds(tokenSeconds));
                store.RefreshTokens[renew] = user;
                var roles = fieldTesters.Any(t => Same(t, user.Info.UserName)) ? "FieldTester" : "";
                return Results.Json(new { access_token = access, refresh_token = renew, expires_in = tokenSeconds, userName = user.Info.UserName, roles });
            });

            app.MapPost("/api/account/register", async (HttpRequest r) =>
            {
                var q = r.Query;
                var d = r.HasJsonContentType() ? await r.ReadFromJsonAsync<UserRegisterDto>()
                    : new UserRegisterDto { UserName = q["userName"], Firstname = q["firstName"], Lastname = q["lastName"], Email = q["email"], Password = q["password"], ConfirmPassword = q["confirmPassword"], UserSource = q["userSource"] };
                var name = string.IsNullOrEmpty(d.UserName) ? d.Email : d.UserName;
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(d.Password) || d.Password != d.ConfirmPassword
                    || store.Users.Any(u => Same(u.Info.UserName, name) || Same(u.Info.Email, d.Email)))
                {
                    return Results.BadRequest();
                }

                var info = new UserInfoDto
                {
                    Id = Guid.NewGuid().ToString("D"), UserName = name, FirstName = d.Firstname, LastName = d.Lastname, Email = d.Email,
                    BirthDate = d.BirthDate, Gender = (int)d.Gender, Weight = d.Weight, HasRegistered = true
                };
                store.Users.Add(new User { Info = info, Password = d.Password });
                // The portal's default data: one fallback equipment for every sport type that the app offers.
                foreach (var sportType in Enum.GetValues<Core.SportTypesEnum>())
                    store.Equipments.Add((info.Id, new EquipmentDto { Id = Store.NewKey(), EquipmentName = sportType.ToString(), EquipmentSportType = (int)sportType, IsDefaultData = true, Flags = new List<string> { "Active", "DefaultData", "DefaultEquipment" } }));
                // The client has no call that creates equipment, so each user starts with a few of every kind.
                store.Equipments.Add((info.Id, new EquipmentDto { Id = Store.NewKey(), EquipmentName = "Trekking", Manufacturer = "Velo", EquipmentSportType = 1, PreviewImage = store.SaveMedia(BlankPng, "image/png"), Flags = new List<string> { "Active" } }));
                store.Equipments.Add((info.Id, new EquipmentDto { Id = Store.NewKey(), EquipmentName = "Battery pack", EquipmentSportType = 1, Flags = new List<string> { "Active", "BatteryPack" } }));
                store.Equipments.Add((info.Id, new EquipmentDto { Id = Store.NewKey(), EquipmentName = "Old bike", EquipmentSportType = 1, IsDeleted = true, Flags = new List<string>() }));
                return Results.Ok();
            });

            app.MapGet("/api/account/userinfo", (HttpContext c) => Me(c).Info);
            app.MapPost("/api/account/userinfo", (HttpContext c, UserUpdateDto u) =>
            {
                var i = Me(c).Info;
                (i.FirstName, i.LastName, i.Email, i.BirthDate, i.Gender, i.Weight) = (u.FirstName, u.LastName, u.Email, u.BirthDate, u.Gender, u.Weight);
                (i.Size, i.MaxHeartRate, i.InseamLength, i.FTP, i.VO2max, i.IAS) = (u.Size, u.MaxHeartRate, u.InseamLength, u.FTP, u.VO2, u.IAS);
                if (!string.IsNullOrEmpty(u.PictureContentBase64))
                {
                    i.ProfilePictureRelUrl = store.SaveMedia(Convert.FromBase64String(u.PictureContentBase64), "image/jpeg");
                }

                return i;
            });
            app.MapDelete("/api/account", (HttpContext c) =>
            {
                var me = Me(c);
                store.Users.Remove(me);
                foreach (var key in store.AccessTokens.Where(t => t.Value.User == me).Select(t => t.Key).ToList())
                {
                    store.AccessTokens.Remove(key);
                }

                return Results.Ok();
            });
            app.MapPost("/api/account/tokenexchange", (HttpContext c) =>
            {
                c.Response.Cookies.Append(SessionCookie, c.Request.Headers.Authorization.ToString()[7..]);
                return Results.Ok();
            });
            app.MapPost("/api/feedback", (HttpContext c, UserFeedback f) =>
            {
                store.Feedback.Add((Me(c).Info.Id, f.Feedback));
                return Results.Ok();
            });

            app.MapPost("/api/activity/v3", (HttpContext c, ImportActivityV3Dto d) => Results.Json(store.Import(Me(c), d.Activity, d.Data, d.Share).Acid));
            app.MapPost("/api/activity", (HttpContext c, RestActivityWrapper w) =>
            {
                var a = store.Import(Me(c), w.Activity, w.Data, true);
                return new ActivityViewResult
                {
                    AcId = a.Acid, Name = a.Name, Fk_EqId = a.EquipmentId, ImportDevice = a.ImportDevice, ConditionValue = a.Condition, avgspeed = a.Avgspeed ?? 0,
                    ascelevation = a.AscElevation ?? 0, dscelevation = a.DscElevation ?? 0, PreviewDistance = a.Distance ?? 0, timepause = a.Timepause ?? 0, timeinmotion = a.Timeinmotion ?? 0
                };
            });
            app.MapGet("/api/activity/{acid}", (HttpContext c, string acid) => Found(store.Activities.FirstOrDefault(a => a.Acid == acid && (a.IsPublic || a.UserId == Me(c).Info.Id))));
            app.MapPost("/api/activity/sync", (HttpContext c, SyncActivityDto s) => store.Activities
                .Where(a => a.UserId == Me(c).Info.Id && a.StartDate >= s.From && a.StartDate <= s.To && !(s.ActivityIdList?.Contains(a.Acid) ?? false))
                .OrderByDescending(a => a.StartDate).Take(s.MaxActivities > 0 ? s.MaxActivities : int.MaxValue).ToList());
            app.MapPost("/api/activity/{acid}/image", async (HttpContext c, string acid) =>
            {
                var file = (await c.Request.ReadFormAsync()).Files.FirstOrDefault();
                if (file == null || !store.Activities.Any(a => a.Acid == acid && a.UserId == Me(c).Info.Id))
                {
                    return Results.BadRequest();
                }

                using var ms = new System.IO.MemoryStream();
                await file.CopyToAsync(ms);
                store.ActivityMedia.Add((acid, store.SaveMedia(ms.ToArray(), file.ContentType)));
                return Results.Ok();
            });
            app.MapGet("/api/newsfeed", (HttpContext c, int startIndex, int counter) => store.Activities
                .Where(a => a.IsPublic || a.UserId == Me(c).Info.Id).OrderByDescending(a => a.StartDate)
                .Skip(startIndex).Take(counter).Select(a => store.ToFeed(a, Me(c))).ToArray());
            app.MapGet("/Activities/PreviewImage", (string acid) => store.ActivityMedia.Where(m => m.Acid == acid).Select(m => Results.Redirect(m.RelUrl)).FirstOrDefault() ?? Results.NotFound());
            app.MapGet("/media/{id}", (string id) => store.Media.TryGetValue(id, out var m) ? Results.File(m.Bytes, m.Type) : Results.NotFound());

            app.MapGet("/api/equipment", (HttpContext c) => store.Equipments.Where(e => e.UserId == Me(c).Info.Id && !e.Dto.IsFieldTestEquipment).Select(e => e.Dto).ToList());
            app.MapGet("/api/equipment/statistics", (HttpContext c) => store.Activities.Where(a => a.UserId == Me(c).Info.Id && a.EquipmentId != null).GroupBy(a => a.EquipmentId)
                .Select(g => new EquipmentStatisticsDto
                {
                    EquipmentId = g.Key, Distance = g.Sum(a => a.Distance ?? 0), Duration = g.Sum(a => a.Timetotal ?? 0),
                    AscElevation = g.Sum(a => a.AscElevation ?? 0), DscElevation = g.Sum(a => a.DscElevation ?? 0)
                }).ToList());

            MapFieldTests(app, store);
            MapPages(app, store);
            return app;
        }

        static void MapPages(WebApplication app, Store store)
        {
            IResult Page(HttpContext c, Func<User, IEnumerable<ActivityDto>, string> body)
            {
                var me = store.UserFor(c.Request.Cookies[SessionCookie]);
                var html = me == null ? "Not signed in." : WebUtility.HtmlEncode(me.Info.UserName) + "<br/>" + body(me, store.Activities.Where(a => a.UserId == me.Info.Id).OrderByDescending(a => a.StartDate));
                return Results.Content($"<html><body>{html}</body></html>", "text/html", null, me == null ? 401 : 200);
            }

            string Row(ActivityDto a) => WebUtility.HtmlEncode($"{a.StartDate:yyyy-MM-dd HH:mm} {a.Name} {a.Distance:F2} km {a.Duration}");

            app.MapGet("/Dashboard/Mobile", (HttpContext c) => Page(c, (me, list) =>
                WebUtility.HtmlEncode($"{me.Info.FirstName} {me.Info.LastName}: {list.Count()} activities, {list.Sum(a => a.Distance ?? 0):F2} km")));
            app.MapGet("/Training/Mobile", (HttpContext c) => Page(c, (me, list) => string.Join("<br/>", list.Select(Row))));
            app.MapGet("/Activities/Mobile", (HttpContext c, string acid) => Page(c, (me, list) => string.Join("<br/>", list.Where(a => acid == null || a.Acid == acid).Select(Row))));
            app.MapGet("/Activities/Shared/Mobile/{userId}/{acid}", (HttpContext c, string userId, string acid) => Page(c, (me, list) =>
                string.Join("<br/>", store.Activities.Where(a => a.Acid == acid && a.UserId == userId && (a.IsPublic || a.UserId == me.Info.Id)).Select(Row))));
            // Map tiles for offline maps: a plain blank tile for every z/x/y.
            var blankTile = BlankPng;
            app.MapGet("/tiles/{z:int}/{x:int}/{y:int}.png", (int z, int x, int y) => Results.Bytes(blankTile, "image/png"));
        }
    }
}
