// Stands in for the training portal's field-testing API: tests, component tests, results, pros/cons, attribute values, comments, media.
using System;
using System.Linq;
using EvsaTra.Api;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvsaTra.Server
{
    public static partial class EvsaTraServer
    {
        static void MapFieldTests(WebApplication app, Store store)
        {
            app.MapGet("/api/componentattribute", () => store.Attributes);
            app.MapGet("/api/componenttype", () => store.Types);

            app.MapGet("/api/fieldtest", (HttpContext c) => store.FieldTests.Where(f => store.Visible(f, Me(c))).Select(store.Fill).ToList());
            app.MapGet("/api/fieldtest/{id:guid}", (HttpContext c, Guid id) => Found(store.FieldTests.Where(f => f.Id == id && store.Visible(f, Me(c))).Select(store.Fill).FirstOrDefault()));
            app.MapGet("/api/fieldtest/short/{shortId}", (string shortId) => Found(store.FieldTests.Where(f => Same(f.ShortId, shortId)).Select(store.Fill).FirstOrDefault()));
            app.MapPost("/api/fieldtest", (HttpContext c, FieldTestCreateDto d) =>
            {
                var me = Me(c).Info.Id;
                var f = new FieldTestDto
                {
                    Id = Guid.NewGuid(), Name = d.Name, UserId = me, EquipmentId = Store.NewKey(), Manufacturer = d.Manufacturer, Model = d.Model,
                    ModelYear = d.ModelYear, Start = d.Start, IsEbike = d.IsEbike, ShortId = Store.NewKey()[..4].ToUpperInvariant()
                };
                store.FieldTests.Add(f);
                store.Equipments.Add((me, new EquipmentDto
                {
                    Id = f.EquipmentId, EquipmentName = f.Name, Manufacturer = f.Manufacturer, EquipmentSportType = 1, IsFieldTestEquipment = true,
                    Flags = d.IsEbike ? new[] { "Active", "IsFieldTestEquipment", "IsEbike" } : new[] { "Active", "IsFieldTestEquipment" }
                }));
                foreach (var type in store.Types)
                {
                    store.AddComponentTest(f.Id, type.Id, me, true, ("Manufacturer", d.Manufacturer), ("Model", d.Model), ("ModelYear", d.ModelYear));
                }

                return f.Id;
            });
            app.MapPut("/api/fieldtest", (FieldTestUpdateDto d) =>
            {
                var f = store.FieldTests.FirstOrDefault(x => x.Id == d.Id);
                if (f != null && d.Name != null)
                {
                    f.Name = d.Name;
                }

                return Done(f != null);
            });
            app.MapPost("/api/fieldtest/{id:guid}/join", (HttpContext c, Guid id) =>
            {
                var found = store.FieldTests.Any(f => f.Id == id);
                if (found)
                {
                    store.Members.Add((id, Me(c).Info.Id));
                }

                return Done(found);
            });
            app.MapGet("/api/fieldtest/equipment", (HttpContext c) => store.FieldTests.Where(f => store.Visible(f, Me(c)))
                .Select(f => store.Equipments.First(e => e.Dto.Id == f.EquipmentId).Dto).ToList());
            app.MapGet("/api/fieldtest/{id:guid}/media", (Guid id) => store.TestMedia.Where(m => m.Test == id).Select(m => m.M).ToList());
            app.MapPost("/api/fieldtest/{id:guid}/media/{componentId:guid}", async (HttpContext c, Guid id, Guid componentId) =>
            {
                var file = (await c.Request.ReadFormAsync()).Files.FirstOrDefault();
                if (file == null)
                {
                    return Results.BadRequest();
                }

                using var ms = new System.IO.MemoryStream();
                await file.CopyToAsync(ms);
                var m = new FieldTestMediaDto { Id = Guid.NewGuid(), UserId = Me(c).Info.Id, RelUrl = store.SaveMedia(ms.ToArray(), file.ContentType), Scope = componentId.ToString("D") };
                store.TestMedia.Add((id, m));
                return Results.Ok(m);
            });
            app.MapGet("/api/fieldtest/{id:guid}/comment", (Guid id) => store.Comments.Where(x => x.TestId == id).ToList());

            app.MapPost("/api/componenttest", (HttpContext c, ComponentTestCreateDto d) =>
                store.AddComponentTest(d.FieldTestId, d.ComponentTypeId, Me(c).Info.Id, false, ("Manufacturer", d.Manufacturer), ("Model", d.Model), ("ModelYear", d.ModelYear)).Id);
            app.MapGet("/api/componenttest/{id:guid}", (Guid id) => Found(store.ComponentTests.Where(x => x.Id == id).Select(store.Fill).FirstOrDefault()));
            app.MapPut("/api/componenttest", (ComponentTestUpdateDto d) =>
            {
                var ct = store.ComponentTests.FirstOrDefault(x => x.Id == d.Id);
                if (ct != null)
                {
                    ct.IsDefault = d.IsDefault;
                }

                return Done(ct != null);
            });

            app.MapPost("/api/componenttestcomment", (HttpContext c, ComponentTestCommentCreateDto d) =>
            {
                var x = new ComponentTestCommentDto { Id = Guid.NewGuid(), TestId = d.TestId, ComponentTestId = d.ComponentTestId, UserId = Me(c).Info.Id, FirstName = Me(c).Info.FirstName, LastName = Me(c).Info.LastName, Text = d.Text, Indate = DateTimeOffset.Now };
                store.Comments.Add(x);
                return x;
            });
            app.MapDelete("/api/componenttestcomment/{id:guid}", (Guid id) => Done(store.Comments.RemoveAll(x => x.Id == id) > 0));

            app.MapPost("/api/testgoalresult", (HttpContext c, TestGoalResultCreateDto d) =>
            {
                var x = new TestGoalResultDto { Id = Guid.NewGuid(), ComponentTestId = d.ComponentTestId, TestGoalId = d.TestId, UserId = Me(c).Info.Id, Value = d.Value, Note = d.Note, Indate = DateTimeOffset.Now };
                store.Results.Add(x);
                return x.Id;
            });
            app.MapPut("/api/testgoalresult", (TestGoalResultUpdateDto d) =>
            {
                var x = store.Results.FirstOrDefault(r => r.Id == d.Id);
                if (x != null)
                {
                    (x.Value, x.Note) = (d.Value, d.Note);
                }

                return Done(x != null);
            });

            app.MapPost("/api/procon", (HttpContext c, ProConCreateDto d) =>
            {
                var x = new ProConDto { Id = Guid.NewGuid(), ComponentTestId = d.ComponentTestId, UserId = Me(c).Info.Id, Type = d.Type, Header = d.Header, Text = d.Text };
                store.ProCons.Add(x);
                return x.Id;
            });
            app.MapPut("/api/procon", (ProConUpdateDto d) =>
            {
                var x = store.ProCons.FirstOrDefault(p => p.Id == d.Id);
                if (x != null)
                {
                    (x.Type, x.Header, x.Text) = (d.Type, d.Header, d.Text);
                }

                return Done(x != null);
            });

            app.MapPost("/api/attributevalue", (HttpContext c, AttributeValueCreateDto d) =>
            {
                var x = new AttributeValueDto { Id = Guid.NewGuid(), Key = d.Key, Value = d.Value, ChangeDate = DateTimeOffset.Now, UserId = Me(c).Info.Id };
                store.Values.Add((d.ComponentTestId, d.IsCustomization, x));
                return x.Id;
            });
            app.MapGet("/api/attributevalue/{id:guid}", (Guid id) => Found(store.Values.Select(v => v.V).FirstOrDefault(v => v.Id == id)));
            app.MapPut("/api/attributevalue", (AttributeValueUpdateDto d) =>
            {
                var x = store.Values.Select(v => v.V).FirstOrDefault(v => v.Id == d.Id);
                if (x != null)
                {
                    (x.Value, x.ChangeDate) = (d.Value, DateTimeOffset.Now);
                }

                return Done(x != null);
            });
        }
    }
}
