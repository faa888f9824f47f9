/*
 * Drives a page for editing one field test. Init turns the test's component tests into numbered
 * view models grouped by component type, and subscribes to each customization collection so that
 * structural edits mark the page dirty. Adding a component either promotes an existing default
 * test or creates a new one, then forces a rebuild of the groupings. Saving sends the new and
 * changed goals, pros, cons and customizations of every component test to the client one call at a
 * time, and clears the dirty flag only if every call succeeded. The commands rely on Init having
 * set FieldTest and Groupings first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Autofac;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.Logging;
using MoreLinq;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Services.Interfaces;
using EvsaTra.ViewModels.Base;
using EvsaTra.Views;
using EvsaTra.Views.FieldTesting;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using ZiP.Logging;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class FieldTestingViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// Set by Customizations_CollectionChanged and cleared only after a save in which every
        /// call succeeded. NavigateBack combines it with the per-item IsChanged flags of goals and
        /// customizations.
        /// </summary>
        private bool isChanged;

        [Preserve]
        public FieldTestingViewModel(ILoggerFactory loggerFactory) : base(loggerFactory)
        {

        }

        /// <summary>
        /// Returns  component tests
        /// </summary>
        public IEnumerable<ComponentTestViewModel> ComponentTests => Groupings.SelectMany(x => x.Items);

        /// <summary>
        /// Rebuilt by Init whenever the field test changes or a rebuild is forced. ComponentTests
        /// is derived from it.
        /// </summary>
        private IReadOnlyList<ComponentTestGroupingViewModel> groupings;

        public IReadOnlyList<ComponentTestGroupingViewModel> Groupings
        {
            get => groupings;
            private set
            {
                // Init always builds a new list, and a ReadOnlyCollection compares by reference,
                // so every rebuild gets past this check and raises both notifications.
                if (Equals(Groupings, value)) return;
                groupings = value;
                // ComponentTests has no backing field and is computed from Groupings, so it has to
                // be announced whenever Groupings changes.
                RaisePropertyChanged(nameof(ComponentTests));
                RaisePropertyChanged(nameof(Groupings));
            }
        }

        /// <summary>
        /// Command to back out to the current field test page
        /// </summary>
        public ICommand BackCommand => CreateCommand(NavigateBack, name: nameof(BackCommand));

        /// <summary>
        /// Command to add a component to the field test
        /// </summary>
        public ICommand AddComponentCommand => CreateCommand(AddComponent, name: nameof(AddComponentCommand));

        private FieldTestDto fieldTest;

        /// <summary>
        /// Field test that the page was loaded for
        /// </summary>
        public FieldTestDto FieldTest
        {
            get => fieldTest;
            private set
            {
                if (Equals(fieldTest, value)) return;
                fieldTest = value;
                RaisePropertyChanged(nameof(FieldTest));
            }
        }

        /// <summary>
        /// Command to save the current state of the field test
        /// </summary>
        public ICommand Save => CreateCommand(SaveFieldTest, name: nameof(Save));

        /// <summary>
        /// Get the list of Component Types from the server or cache
        /// </summary>
        private async Task<List<ComponentTypeDto>> GetComponentTypes()
        {
            return await OfflineCache.GetFromCacheIfOffline(
                x => Client.GetComponentsListAsync(),
                nameof(IEvsaTraClient.GetComponentsListAsync));
        }

        /// <summary>
        /// Add a component test record
        /// </summary>
        private async void AddComponent()
        {
            List<ComponentTypeDto> componentTypes = await GetComponentTypes();
            // Only non-virtual, non-deleted types are offered, in alphabetical order. The popup
            // still receives the full type list in Components.
            string[] validComponents = componentTypes
                .Where(x => !x.IsVirtual && !x.IsDeleted)
                .Select(x => x.Name)
                .OrderBy(x => x)
                .ToArray();

            var popup = new AddComponentTestPopup();
            popup.ViewModel.Components = componentTypes;
            popup.ViewModel.ValidComponents = validComponents;
            // This method group binds to the four-argument overload below. The popup calls it back
            // with the user's choices.
            popup.ViewModel.AddComponent = AddComponent;
            popup.ViewModel.Dismiss = popup.Dismiss;

            // The await does not finish until the popup closes, so the state stored next already
            // includes any component added through the popup.
            await Application.Current.MainPage.Navigation.ShowPopupAsync(popup);

            AppStateService.SetFieldTest(FieldTest);
        }

        /// <summary>
        /// Call the API to add a component test record
        /// <param name="component"></param>
        /// <param name="model"></param>
        /// <param name="manufacturer"></param>
        /// <param name="modelYear"></param>
        /// </summary>
        private async Task<bool> AddComponent(ComponentTypeDto component, string model, string manufacturer, int modelYear)
        {
            // If a default test already exists for this type, it is promoted rather than a second
            // test being created. Default tests are hidden by Init unless their type is virtual.
            var test = FieldTest.ComponentTests.FirstOrDefault(x => x.ComponentTypeId == component.Id && x.IsDefault);
            if (test != null)
            {
                // The flag is cleared locally before the server call. If the update fails, the
                // local test stays non-default but the groupings are not rebuilt, and the method
                // returns false.
                test.IsDefault = false;
                var result = await Client.UpdateComponentTest(new ComponentTestUpdateDto { Id = test.Id, IsDefault = false });
                if (result)
                {
                    // The default test holds the field test's details; the entered ones replace them.
                    foreach (var (name, value) in new (string, object)[] { ("Manufacturer", manufacturer), ("Model", model), ("ModelYear", modelYear) })
                    {
                        // Each detail name is matched case-insensitively against the type's
                        // attribute ShortName, and the matching attribute's Id is used as the key
                        // into Technical. For example, an attribute with ShortName "modelyear"
                        // selects the detail that receives modelYear. A name with no matching
                        // attribute or detail is skipped.
                        var detail = test.Technical.FirstOrDefault(x => x.Key == component.Attributes.FirstOrDefault(a => string.Equals(a.ShortName, name, StringComparison.OrdinalIgnoreCase))?.Id);
                        // The local detail value changes only when the server accepts the update,
                        // so a failed call leaves the old value in place.
                        if (detail != null && await Client.UpdateDetailOrCustomization(FieldTest.Id, test.Id, new AttributeValueUpdateDto { Id = detail.Id, Value = value }))
                            detail.Value = value;
                    }
                    // FieldTest is the same instance, so without forceRecreation Init would skip
                    // the rebuild and the newly promoted test would stay filtered out.
                    Init(FieldTest, ComponentTypes, true);
                    return true;

                }
            }
            else
            {
                var result = await Client.CreateComponentTest(new ComponentTestCreateDto
                {
                    ComponentTypeId = component.Id,
                    FieldTestId = FieldTest.Id,
                    Manufacturer = manufacturer,
                    Model = model,
                    ModelYear = modelYear,
                });

                if (result != null)
                {
                    // The created DTO goes into the field test's list so that the forced rebuild
                    // below includes it.
                    FieldTest.ComponentTests.Add(result);
                    Init(FieldTest, ComponentTypes, true);

                    return true;
                }
            }

            // Reached when either the promotion update or the creation call fails.
            return false;
        }

        /// <summary>
        /// Prompt the user with unsaved changes dialog
        /// </summary>
        private async void NavigateBack()
        {
            // Dirty state is the page flag plus the IsChanged flags of goals and customizations.
            // Changes to pros and cons are not considered here.
            bool testCasesChanged = ComponentTests.SelectMany(x => x.Goals).Any(x => x.IsChanged);
            bool attributesChanged = ComponentTests.SelectMany(x => x.Customizations).Any(x => x.IsChanged);


            if (!isChanged && !testCasesChanged && !attributesChanged)
            {
                // The field test is stored in app state only on this unchanged path. After a
                // confirmed discard below, the page is popped without storing it.
                AppStateService.SetFieldTest(FieldTest);
                await Shell.Current.Navigation.PopAsync();
                return;
            }

            if (await Dialogs.ConfirmAsync(AppResources.CommonUnsavedChanges, null, AppResources.CommonYes, AppResources.CommonNo))
            {
                await Shell.Current.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Save the state of the currently edited field test
        /// </summary>
        private async void SaveFieldTest()
        {
            // Each server call made by the three helpers appends one bool here. The overall
            // outcome is decided from the whole list after all component tests are processed.
            var results = new List<bool>();
            Dialogs.ShowLoading("Saving Test...");

            // Component tests are handled one after another, and each helper awaits its calls in
            // sequence, so one failure does not stop the remaining calls.
            foreach (var componentTestViewModel in ComponentTests)
            {
                var fieldTestId = componentTestViewModel.ComponentTest.FieldTestId;
                var componentTestId = componentTestViewModel.ComponentTest.Id;

                await AddOrUpdateTestCases(
                    componentTestViewModel,
                    results);

                await AddOrUpdateProsAndCons(
                    componentTestViewModel,
                    fieldTestId,
                    componentTestId,
                    results);

                await AddOrUpdateCustomizations(
                    componentTestViewModel,
                    fieldTestId,
                    componentTestId,
                    results);
            }

            // The field test is stored whether or not all calls succeeded, so local ids and values
            // from successful calls are kept.
            AppStateService.SetFieldTest(FieldTest);

            Dialogs.HideLoading();
            // All returns true for an empty list, so saving with nothing to send reports success
            // and clears isChanged.
            if (results.All(x => x))
            {
                Snackbar.ShowSuccess("Test succesfully saved");
                isChanged = false;
            }

            else
                Snackbar.ShowError("Failed to save test. Please try again later.");
        }

        /// <summary>
        /// Add/Update changed test cases
        /// </summary>
        private async Task AddOrUpdateTestCases(
            ComponentTestViewModel componentTestViewModel,
            List<bool> results)
        {
            // Only existing results with a rating above zero are updated. A changed goal whose
            // rating is 0 sends nothing and keeps its IsChanged flag.
            var updatedTestCaseResults = componentTestViewModel
                .Goals.Where(x => x.IsChanged && x.Rating > 0 && x.Id != Guid.Empty)
                .ToList();
            foreach (var goalViewModel in updatedTestCaseResults)
            {
                var testGoalResultUpdateDto = new TestGoalResultUpdateDto()
                {
                    Note = goalViewModel.Note ?? "",
                    Value = goalViewModel.Rating,
                    Id = goalViewModel.Id
                };

                var updateTestCaseResult = await Client.UpdateTestCaseResult(
                    FieldTest.Id,
                    componentTestViewModel.ComponentTest.Id,
                    testGoalResultUpdateDto);

                results.Add(updateTestCaseResult);

                if (updateTestCaseResult)
                {
                    // Commit followed by Edit is the pair used after every successful call in this
                    // class, so the item carries on from its saved values.
                    goalViewModel.Commit();
                    goalViewModel.Edit();
                }
            }

            // New goals are picked by their empty Id alone, whatever their IsChanged flag or
            // rating. An unrated new goal is therefore created with its current Rating.
            var newTestCaseResults = componentTestViewModel
                .Goals.Where(x => x.Id == Guid.Empty)
                .ToList();
            foreach (var goalViewModel in newTestCaseResults)
            {
                var testCaseResult = await Client
                    .CreateTestCaseResult(
                        FieldTest.Id,
                        componentTestViewModel.ComponentTest.Id,
                        new TestGoalResultCreateDto
                        {
                            ComponentTestId = componentTestViewModel.ComponentTest.Id,
                            Note = goalViewModel.Note ?? "",
                            Value = goalViewModel.Rating,
                            TestId = goalViewModel.TestGoalId,
                        });

                results.Add(testCaseResult != null);
                if (testCaseResult != null)
                {
                    // Giving the goal its server Id moves it into the update path on the next
                    // save. It also prevents a second create.
                    goalViewModel.Id = testCaseResult.Id;
                    componentTestViewModel.ComponentTest.Goals.Add(testCaseResult);
                    goalViewModel.Commit();
                    goalViewModel.Edit();
                }
            }
        }

        /// <summary>
        /// Add/Update changed pros and cons
        /// </summary>
        private async Task AddOrUpdateProsAndCons(
            ComponentTestViewModel componentTestViewModel,
            Guid fieldTestId,
            Guid componentTestId,
            List<bool> results)
        {
            // Pros and cons share one DTO shape, so the two lists are concatenated and handled by
            // the same loop. Type carries which kind each item is.
            var updatedProConItems = componentTestViewModel
                .Pros.Concat(componentTestViewModel.Cons)
                .Where(x => x.IsChanged && x.Id != Guid.Empty)
                .ToList();
            foreach (var proCon in updatedProConItems)
            {
                var update = await Client.UpdateProCon(
                    new ProConUpdateDto()
                    {
                        Text = proCon.Text,
                        Header = proCon.Header,
                        Type = proCon.Type,
                        Id = proCon.Id
                    });

                results.Add(update);
                if (update)
                {
                    proCon.Commit();
                    proCon.Edit();
                }
            }

            // Items without an Id have never been stored and are created rather than updated.
            var newProConItems = componentTestViewModel
                .Pros.Concat(componentTestViewModel.Cons)
                .Where(x => x.Id == Guid.Empty)
                .ToList();
            foreach (var proCon in newProConItems)
            {
                var id = await Client
                    .AddProCon(
                        new ProConCreateDto()
                        {
                            ComponentTestId = componentTestViewModel.ComponentTest.Id,
                            Text = proCon.Text,
                            Header = proCon.Header,
                            Type = proCon.Type,
                        });

                results.Add(id != null);
                if (id != null)
                {
                    // AddProCon returns a nullable id, and only a non-null one counts as success
                    // and is written back to the item.
                    proCon.Id = id.Value;
                    proCon.Commit();
                    proCon.Edit();
                }
            }
        }

        /// <summary>
        /// Add/Update changed Customization items
        /// </summary>
        private async Task AddOrUpdateCustomizations(
            ComponentTestViewModel componentTestViewModel,
            Guid fieldTestId,
            Guid componentTestId,
            List<bool> results)
        {
            // New customizations are created before the update pass, so the update query below
            // runs against items that already carry their new Ids.
            var newCustomizationItems = componentTestViewModel
                .Customizations
                .Where(x => x.Id == Guid.Empty)
                .ToList();

            foreach (var customization in newCustomizationItems)
            {
                var result = await Client
                    .AddDetailOrCustomization(
                        fieldTestId,
                        componentTestId,
                        new AttributeValueCreateDto()
                        {
                            Value = customization.Value,
                            ComponentTestId = componentTestId,
                            IsCustomization = true,
                            TestId = fieldTestId,
                            Key = customization.Key
                        });

                results.Add(result != null);
                if (result != null)
                {
                    customization.Id = result.Id;
                    customization.Commit();
                    customization.Edit();
                    // The created value is added to the DTO's Customization list so that the DTO
                    // matches the view model after the save.
                    componentTestViewModel.ComponentTest.Customization.Add(result);
                }
            }

            // This query is deferred and only evaluated by the foreach, after the creation loop.
            // It therefore sees whatever IsChanged state Commit and Edit left on newly created
            // items.
            var updatedCustomizations = componentTestViewModel.Customizations
                .Where(x => x.IsChanged);
            foreach (var customization in updatedCustomizations)
            {
                var updateDetailOrCustomization = await Client.UpdateDetailOrCustomization(
                    fieldTestId,
                    componentTestId,
                    new AttributeValueUpdateDto()
                    {
                        Value = customization.Value,
                        Id = customization.Id
                    });

                results.Add(updateDetailOrCustomization);

                // A failed update keeps the item uncommitted and its DTO value unchanged, so the
                // next save sends it again.
                if (!updateDetailOrCustomization) continue;

                customization.Commit();
                customization.Edit();
                var customizationValue = componentTestViewModel
                    .ComponentTest
                    .Customization
                    .FirstOrDefault(x => x.Id == customization.Id);
                // The DTO entry is matched by Id and updated in place so that it reflects the
                // value the server accepted.
                if (customizationValue != null)
                    customizationValue.Value = customization.Value;
            }
        }


        /// <summary>
        /// Rebuilds only when a different FieldTestDto instance arrives or forceRecreation is set.
        /// Calling it again with the same instance does nothing.
        /// </summary>
        public void Init([NotNull] FieldTestDto test, [NotNull] IList<ComponentTypeDto> componentTypes, bool forceRecreation = false)
        {
            if (test == null) throw new ArgumentNullException(nameof(test));
            if (componentTypes == null) throw new ArgumentNullException(nameof(componentTypes));
            if (!ReferenceEquals(FieldTest, test) || forceRecreation)
            {
                if (FieldTest != null)
                {
                    // Handlers are detached from the old customization collections before the
                    // rebuild, so the discarded view models stop setting isChanged.
                    AddOrRemoveEvents(false);
                }

                ComponentTypes = componentTypes;
                FieldTest = test;
                if (FieldTest != null)
                {
                    // Each DTO is wrapped with index 0. Default tests are dropped unless their
                    // type is virtual, and "Overview" tests are sorted first, since true orders
                    // above false when descending, then by Indate. GroupBy keeps the order in
                    // which keys first appear, so the Overview group leads. Inside a group, items
                    // are renumbered from 1, so three tests of one type get Index 1, 2 and 3 in
                    // Indate order.
                    Groupings = FieldTest.ComponentTests.Select(x => new ComponentTestViewModel(0, x, componentTypes.FirstOrDefault(t => t.Id == x.ComponentTypeId), FieldTestService, MediaService, Dialogs, AppStateService))
                        .Where(x => !x.IsDefault || x.ComponentType.IsVirtual)
                        .OrderByDescending(x => x.ComponentType.Name == "Overview")
                        .ThenBy(x => x.ComponentTest.Indate)
                        .GroupBy(x => x.ComponentType.Id)
                        .Select(x =>
                        {
                            return new ComponentTestGroupingViewModel(
                                componentTypes.First(t => t.Id == x.Key), x
                                    .Select((item, i) =>
                                    {
                                        item.Index = i + 1;
                                        return item;
                                    })
                            );
                        })
                        .ToList()
                        .AsReadOnly();
                    // The new view models' customization collections are subscribed so that adding
                    // or removing a customization marks the page dirty.
                    AddOrRemoveEvents(true);
                }
            }

        }

        private IList<ComponentTypeDto> componentTypes;

        public IList<ComponentTypeDto> ComponentTypes
        {
            get => componentTypes;
            private set
            {
                if (Equals(ComponentTypes, value)) return;
                componentTypes = value;
                RaisePropertyChanged(nameof(ComponentTypes));
            }
        }

        /// <summary>
        /// Passing true subscribes the handler to every current component test's customization
        /// collection, and passing false unsubscribes it. Calls must be paired around each rebuild
        /// so that the handler is never attached twice to the same collection.
        /// </summary>
        private void AddOrRemoveEvents(bool add)
        {
            if (ComponentTests == null)
            {
                return;
            }
            foreach (var customizations in ComponentTests.Select(x => x.Customizations))
            {
                if (add)
                {
                    customizations.CollectionChanged += Customizations_CollectionChanged;
                }
                else
                {
                    customizations.CollectionChanged -= Customizations_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Any add, remove or reset counts as a change, even one that is later undone. Only a fully
        /// successful save clears it.
        /// </summary>
        private void Customizations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            isChanged = true;
        }

        public async Task<ComponentTestViewModel> ShowComponentTestSelection(string title)
        {
            // Each option is labelled as "TypeName: DisplayName", using the same default filter as
            // Init. Labels must be unique, because ToDictionary rejects duplicate keys.
            var components = ComponentTests
                .Where(x => !x.ComponentTest.IsDefault || x.ComponentType.IsVirtual)
                .Select(x => ($"{x.ComponentType.Name}: {x.DisplayName}", x))
                .ToDictionary(x => x.Item1, x => x.Item2);

            var result = await Dialogs.ActionSheetAsync(title, "Cancel", null, default, components.Keys.ToArray());
            // Cancelling returns either null or the cancel text, and neither is a key, so both
            // lead to a null result.
            if (result != null && components.ContainsKey(result))
            {
                return components[result];
            }

            return null;
        }

        public async Task PromptActions(ComponentTestViewModel componentTest)
        {
            var actions = new string[] { "Note", "Media", "Pro", "Con" };
            // Choices are matched against these exact labels. Cancel, or any other result, falls
            // through the switch and does nothing.
            var result = await Dialogs.ActionSheetAsync("Add", "Cancel", "", CancellationToken.None, actions);
            switch (result)
            {
                case "Note":
                    componentTest.AddNote();
                    break;
                case "Media":
                    componentTest.AddMedia();
                    break;
                case "Pro":
                    componentTest.AddPro();
                    break;
                case "Con":
                    componentTest.AddCon();
                    break;
            }
        }

    }
}
