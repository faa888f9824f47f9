/*
 * Drives the user-facing steps of editing a field test: it shows dialogs, calls the API client and
 * reports outcomes with snackbars. Notes, pro/cons and media are sent to the server, and the
 * returned DTOs go back to the caller. Test cases and customizations are only added to the view
 * model, with no server call. LoadFieldTestWithDetailsAsync builds a field test with its comments
 * and media attached to their component tests, together with the component list.
 */
using Acr.UserDialogs;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.ViewModels.FieldTesting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EvsaTra.Services;

public class FieldTestService
{
    private readonly IEvsaTraClient client;
    private readonly ISnackbarService Snackbar;
    private readonly IDataTransformerService dataTransformer;
    private readonly IUserDialogs dialogs;
    private readonly ILogger logger;

    [Preserve]
    public FieldTestService(IUserDialogs dialogs, IDataTransformerService dataTransformer, ILogger logger, IEvsaTraClient client, ISnackbarService snackbar)
    {
        this.dialogs = dialogs;
        this.dataTransformer = dataTransformer;
        this.logger = logger;
        this.client = client;
        Snackbar = snackbar;
    }

    public async Task<ComponentTestCommentDto> AddNotePromptAsync(ComponentTestViewModel componentTest)
    {
        var compTest = componentTest.ComponentTest;
        var promptResult = await dialogs.PromptAsync($"Add Note to {componentTest.ComponentType.Name}", placeholder: "");

        if (promptResult.Ok)
        {
            // There is no catch here. An exception from AddCommentAsync reaches the caller, but
            // finally still hides the loading indicator.
            try
            {
                dialogs.ShowLoading();
                var noteDto = await client.AddCommentAsync(compTest.FieldTestId, new ComponentTestCommentCreateDto
                {
                    Text = promptResult.Text,
                    ComponentTestId = compTest.Id,
                    TestId = compTest.FieldTestId
                });

                // A null DTO counts as failure. The method returns null both on cancel and on
                // failure.
                if (noteDto != null)
                {
                    Snackbar.ShowSuccess("Comment successfully added");

                    return noteDto;
                }

                Snackbar.ShowError("Failed to add comment");
            }
            finally
            {
                dialogs.HideLoading();
            }
        }

        return null;
    }
    public async Task<bool> DeleteNotePromptAsync(ComponentTestCommentDto note)
    {
        // If the user declines, the method returns false without calling the server.
        if (!await dialogs.ConfirmAsync($"Delete note \"{note.Text}\"?", okText: "Yes", cancelText: "No"))
        {
            return false;
        }

        if (await client.DeleteCommentAsync(note.TestId, note.Id))
        {
            Snackbar.ShowSuccess("Comment successfully deleted");
            return true;
        }

        Snackbar.ShowError("Failed to delete comment");
        return false;
    }
    public async Task<List<FieldTestMediaDto>> AddMedia(Guid fieldTestId, Guid componentId, IEnumerable<Media> mediaItems)
    {
        var progress = dialogs.Progress("Uploading Images");
        progress.PercentComplete = 0;
        var medias = mediaItems.ToList();
        var uploadedItems = new List<FieldTestMediaDto>();
        foreach (var media in medias)
        {
            // Each item has its own try, so one failed upload does not stop the rest. Failed items
            // are left out of the returned list, which can then be shorter than the input.
            try
            {
                // The bytes come from FilePath as a compressed JPEG, hence the "image/jpeg" type.
                // The uploaded name comes from OriginalFilePath.
                var content = await dataTransformer.GetPictureBytes(media.FilePath,
                    media.Metadata.Orientation).ConfigureAwait(false);
                var fileName = Path.GetFileName(media.OriginalFilePath);
                var dto = await client.UploadFieldTestMedia(fieldTestId, componentId,
                    content, fileName, "image/jpeg").ConfigureAwait(false);
                uploadedItems.Add(dto);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Failed to upload image");
                Snackbar.ShowError("Failed to upload image");
            }

            // ConfigureAwait(false) can leave execution off the UI thread, so the progress update
            // is marshalled back to it. With 3 items, after the second (index 1) the value is
            // (1+1)/3*100 = 66.67, cast to 66. IndexOf finds the first match, so a repeated Media
            // instance reports its first position.
            await Device.InvokeOnMainThreadAsync(() => progress.PercentComplete = (int)((((double)medias.IndexOf(media) + 1) / medias.Count) * 100));
        }

        progress.Hide();

        return uploadedItems;
    }
    public async Task<ProConDto> PromptAddProCon(ComponentTestDto componentTest, ComponentTypeDto compType, string type = default)
    {
        // With no type given, the user chooses one from an action sheet. Cancel or any other value
        // falls through to the final return null.
        if (string.IsNullOrEmpty(type))
        {
            type = await dialogs.ActionSheetAsync($"Add Pro/Con to {compType.Name}", "Cancel", "", CancellationToken.None, "Pro", "Con");
        }

        // Only the exact, case-sensitive strings "Pro" and "Con" are accepted.
        if (type is "Pro" or "Con")
        {
            var dto = new ProConCreateDto
            {
                Type = type == "Pro" ? ProConType.Pro : ProConType.Con,
                ComponentTestId = componentTest.Id
            };
            // Cancelling either the title or the description prompt returns null before anything
            // is sent.
            var title = await dialogs.PromptAsync("Enter Title");
            if (title.Ok)
            {
                dto.Header = title.Value;
            }
            else
            {
                return null;
            }

            var description = await dialogs.PromptAsync("Enter Description");

            if (description.Ok)
            {
                dto.Text = description.Value;
            }
            else
            {
                return null;
            }

            // Unlike AddNotePromptAsync, exceptions are caught and logged here, so the caller only
            // sees null.
            try
            {
                dialogs.ShowLoading($"Adding {type}");
                var id = await client.AddProCon(dto);

                if (id.HasValue)
                {
                    Snackbar.ShowSuccess("Pro/Con added successfully.");
                    // The returned DTO is built locally from the entered values and the server id;
                    // nothing is fetched again.
                    return new ProConDto
                    {
                        Id = id.Value,
                        Header = dto.Header,
                        Type = dto.Type,
                        ComponentTestId = dto.ComponentTestId,
                        Text = dto.Text
                    };
                }

                Snackbar.ShowError("Adding Pro/Con failed!");
            }
            catch (Exception e)
            {
                logger.LogError(e, "Failed to add pro/con");
                Snackbar.ShowError("Adding Pro/Con failed!");
            }
            finally
            {
                dialogs.HideLoading();
            }
        }

        return null;
    }
    public async Task<bool> PromptTestCase(ComponentTestViewModel test)
    {
        // Offered goals exclude deleted ones and those already in test.Goals, compared by
        // TestGoalId.
        string[] optionStrings = test.ComponentType.TestGoals.Where(x => !x.IsDeleted).Where(x => !test.Goals.Any(g => g.TestGoalId == x.Id)).Select(x => x.Name).ToArray();
        var result = await dialogs.ActionSheetAsync("Add Testcase", "Cancel", null, default, optionStrings);

        // The chosen name is looked up among all goals, and the first match by name wins. It
        // returns true only when a goal was added locally.
        var goal = test.ComponentType.TestGoals.FirstOrDefault(a => a.Name == result);

        if (goal != null)
        {
            var resultVm = TestResultViewModel.Create(test.ComponentType, goal);
            test.Goals.Add(resultVm);

            return true;
        }

        return false;
    }
    public async Task PromptAddCustomization(ComponentTestViewModel test)
    {
        // Deleted attributes are excluded, but attributes that already have a customization are
        // not, so the same attribute can be offered again.
        string[] optionStrings = test.ComponentType.Attributes.Where(x => !x.IsDeleted).Select(x => x.Name).ToArray();
        var result = await dialogs.ActionSheetAsync("Add Customization", "Cancel", null, default, optionStrings);

        var attribute = test.ComponentType.Attributes.FirstOrDefault(a => a.Name == result);
        var id = Guid.Empty;

        if (attribute != null)
        {
            var attributeValue = new AttributeValueDto()
            {
                Key = attribute.Id,
                ChangeDate = DateTime.Now,
                Id = Guid.Empty
            };
            // The new editor starts with a null value and an empty Guid id. Edit is called on it
            // before it joins test.Customizations.
            var resultVm = new AttributeEditorViewModel()
            {
                Attribute = test.ComponentType.Attributes.FirstOrDefault(a => a.Name == result),
                Value = null,
                Key = attribute.Id,
                ChangeDate = DateTime.UtcNow,
                Id = id
            };

            resultVm.Edit();
            test.Customizations.Add(resultVm);
        }
    }
    public async Task<FieldTestWithExtras> LoadFieldTestWithDetailsAsync(Guid fieldTestId)
    {
        // The three requests run one after another, each awaited before the next starts.
        var fieldTestWithDetails = await client.GetFieldTestAsync(fieldTestId);
        var comments = await client.GetCommentListAsync(fieldTestId);
        var media = await client.GetFieldTestMediaListAsync(fieldTestId);

        // Comments are matched by ComponentTestId. A comment with no matching component test is
        // dropped.
        foreach (var comment in comments)
        {
            fieldTestWithDetails
                .ComponentTests
                .FirstOrDefault(x => x.Id == comment.ComponentTestId)?
                .Comments.Add(comment);
        }

        foreach (var med in media)
        {
            // Media is matched by comparing Scope, case-insensitively, with the component test id
            // in hyphenated "D" form. For example, Scope "3F2504E0-4F89-11D3-9A0C-0305E82C3301"
            // matches id 3f2504e0-4f89-11d3-9a0c-0305e82c3301. Media with no match is dropped.
            fieldTestWithDetails
                .ComponentTests
                .FirstOrDefault(x => string.Equals(x.Id.ToString("D"), med.Scope, StringComparison.OrdinalIgnoreCase))?
                .Media.Add(med);
        }

        var componentList = await client.GetComponentsListAsync();

        return new FieldTestWithExtras(fieldTestWithDetails, componentList);
    }
}
