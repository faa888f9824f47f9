/*
 * Backs a form for adding a component test. On appearing it clears and starts editing the create
 * model. It then builds a manufacturer attribute editor from the component attribute list, read
 * through the offline cache, or from a local string attribute when that list is null. Edits to the
 * editor's Value are copied into Model.Manufacturer. The create command validates the model, finds
 * the component type by name in Components and awaits the AddComponent delegate; on success it
 * commits the model and calls Dismiss(true). The caller must set Components, AddComponent and
 * Dismiss before the command runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using FluentValidation.Results;
using Microsoft.Extensions.Logging;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Base;
using EvsaTra.Validators;
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class ComponentTestAddViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// A single validator instance is created with the view model and reused on every run of
        /// the create command.
        /// </summary>
        private readonly AddComponentTestValidator validator = new AddComponentTestValidator();

        private string selectedComponent;
        private ComponentTestCreateModel model;
        private AttributeEditorViewModel manufacturer;
        private string[] validComponents;
        private List<ComponentTypeDto> components;
        /// <summary>
        /// Awaited by the create command with the matched component type, model name, manufacturer
        /// and model year; a false result is reported to the user as a failed add.
        /// </summary>
        private AddComponentDelegate addComponent;
        /// <summary>
        /// Called with true only after a successful add and commit; it is never called with false
        /// here.
        /// </summary>
        private Action<bool> dismiss;

        [Preserve]
        public ComponentTestAddViewModel(ILogger<ComponentTestAddViewModel> logger)
            : base(logger)
        {
            // The model is created up front because OnAppearingAsync calls Reset and Edit on it
            // without a null check.
            Model = new ComponentTestCreateModel();
        }

        public string SelectedComponent
        {
            get => selectedComponent;
            set
            {
                if (string.Equals(selectedComponent, value, StringComparison.Ordinal))
                    return;

                selectedComponent = value;
                RaisePropertyChanged();
            }
        }

        public ComponentTestCreateModel Model
        {
            get => model;
            set
            {
                if (Equals(model, value))
                    return;

                model = value;
                RaisePropertyChanged();
            }
        }

        public AttributeEditorViewModel Manufacturer
        {
            get => manufacturer;
            private set
            {
                if (Equals(manufacturer, value))
                    return;

                manufacturer = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CreateNewCommand => base.CreateCommand(async () =>
        {
            var result = Validate(Model, validator);
            // The property pattern also rejects a null result, so only an explicitly valid result
            // continues.
            if (result is not {IsValid: true})
            {
                Snackbar.ShowError("Field-Test is invalid or incomplete. Please complete the form and try again.");
                return;
            }

            // The match is exact and case-sensitive. When no type matches, the command ends
            // silently with no message and no loading dialog. The lookup runs outside the try
            // block, so Components must be non-null here.
            var component = Components.FirstOrDefault(x => x.Name == Model.ComponentType);
            if (component is not null)
            {
                try
                {
                    Dialogs.ShowLoading("Adding component ...");

                    // A null delegate counts as a failure. The early return still passes through
                    // finally, so the loading dialog is hidden.
                    if (!(AddComponent is not null && await AddComponent(component, Model.ModelName, Model.Manufacturer,
                            Model.ModelYear)))
                    {
                        Snackbar.ShowError("Failed to add component");
                        return;
                    }

                    // Commit runs before Dismiss, so the edit is finished before the form is
                    // closed.
                    Model.Commit();
                    Dismiss?.Invoke(true);
                    Snackbar.ShowSuccess("Successfully added component");
                }
                catch (Exception ex)
                {
                    // Any exception from the delegate or commit is logged and shown as the same
                    // failure message as a false result.
                    Logger.LogError(ex, "Error adding Component");
                    Snackbar.ShowError("Failed to add component");
                }
                finally
                {
                    Dialogs.HideLoading();
                }
            }
        });

        public string[] ValidComponents
        {
            get => validComponents;
            set
            {
                // For arrays, Equals compares references, so a new array with the same entries
                // still raises a change notification.
                if (Equals(ValidComponents, value))
                    return;

                validComponents = value;
                RaisePropertyChanged();
            }
        }

        public List<ComponentTypeDto> Components
        {
            get => components;
            set
            {
                if (Equals(Components, value))
                    return;

                components = value;
                RaisePropertyChanged();
            }
        }

        public AddComponentDelegate AddComponent
        {
            get => addComponent;
            set
            {
                if (Equals(addComponent, value))
                    return;

                addComponent = value;
                RaisePropertyChanged();
            }
        }

        public Action<bool> Dismiss
        {
            get => dismiss;
            set
            {
                if (Equals(Dismiss, value))
                    return;

                dismiss = value;
                RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            // Reset model
            Model.Reset();
            // Reset runs before Edit, so the edit starts from the cleared values.
            Model.Edit();

            // Receive attributes
            var attributes = await OfflineCache.GetFromCacheIfOffline(client => Client.GetComponentAttributeListAsync(),
                nameof(IEvsaTraClient.GetComponentAttributeListAsync));
            if (attributes is not null)
            {
                // The lookup ignores case. If no attribute matches, the editor gets a null
                // Attribute and Key falls back to Guid.Empty.
                var manufacturerAttr = attributes.FirstOrDefault(x =>
                    string.Equals(x.ShortName, "Manufacturer", StringComparison.OrdinalIgnoreCase));

                Manufacturer = new AttributeEditorViewModel
                {
                    Attribute = manufacturerAttr,
                    Value = null,
                    ChangeDate = DateTime.Now,
                    Id = Guid.Empty,
                    Key = manufacturerAttr?.Id ?? Guid.Empty
                };
            }
            else
            {
                // When the attribute list comes back null, a local string attribute named
                // Manufacturer with an empty Key is used instead.
                Manufacturer = new AttributeEditorViewModel
                {
                    Attribute = new ComponentAttributeDto
                    {
                        Name = "Manufacturer",
                        Unit = "",
                        Type = ComponentAttributeType.String
                    },
                    Value = null,
                    ChangeDate = DateTime.Now,
                    Id = Guid.Empty,
                    Key = Guid.Empty
                };
            }

            // Register events
            Manufacturer.Edit();
            // Each appearing creates a new editor and subscribes to it; OnDisappearingAsync
            // detaches the handler from the current editor.
            Manufacturer.PropertyChanged += Manufacturer_PropertyChanged;

            // The base call comes last, after Manufacturer is ready.
            await base.OnAppearingAsync(arg);
        }

        /// <inheritdoc />
        public override Task OnDisappearingAsync(CancellationToken arg)
        {
            if (Manufacturer is not null)
            {
                Manufacturer.PropertyChanged -= Manufacturer_PropertyChanged;
                // Revert drops the editor's unsaved edit when the page goes away.
                Manufacturer.Revert();
            }

            return base.OnDisappearingAsync(arg);
        }

        private void Manufacturer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes are forwarded. The cast expects Value to hold a string or null.
            if (e.PropertyName == nameof(AttributeEditorViewModel.Value))
                Model.Manufacturer = (string) Manufacturer.Value;
        }
    }
}
