/*
 * Runs a form for creating a field test. On each appearance it resets the model into edit mode and
 * builds a manufacturer attribute editor, either from the component attribute list (read through
 * the offline cache) or from a locally built string attribute when that list is null. A
 * PropertyChanged handler copies the editor's Value into Model.Manufacturer; it is attached in
 * OnAppearingAsync and detached in OnDisappearingAsync. The create command validates the model,
 * sends a DTO through Client, loads the new test with details, broadcasts it and pops the page.
 */
using FluentValidation.Results;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Messaging;
using EvsaTra.Core.Annotations;
using EvsaTra.Validators;
using EvsaTra.ViewModels.Base;
using EvsaTra.ViewModels.Cockpit;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class FieldTestCreateViewModel : EvsaTraViewModelBase
    {
        [Preserve]
        public FieldTestCreateViewModel(ILogger<FieldTestCreateViewModel> logger) : base(logger)
        {
            // One validator instance is reused for every create attempt.
            validator = new CreateFieldTestValidator();
            Model = new FieldTestCreateModel();
        }

        private readonly CreateFieldTestValidator validator;

        private FieldTestCreateModel model;
        public FieldTestCreateModel Model
        {
            get => model;
            set
            {

                // Skips the change notification when the new value equals the current one.
                if (Equals(model, value))
                {
                    return;
                }

                model = value;
                RaisePropertyChanged(nameof(Model));
            }
        }

        private AttributeEditorViewModel manufacturer;
        public AttributeEditorViewModel Manufacturer
        {
            get => manufacturer;
            private set
            {
                if (Equals(manufacturer, value))
                {
                    return;
                }

                manufacturer = value;
                RaisePropertyChanged(nameof(Manufacturer));
            }
        }

        /// <summary>
        /// CreateCommand is called each time this property is read.
        /// </summary>
        public ICommand CreateNewCommand => CreateCommand(async () =>
        {
            var result = Validate(Model, validator);
            // A null validation result counts as invalid, so the request is never sent without a
            // successful validation.
            if (result == null || !result.IsValid)
            {
                Snackbar.ShowError("Field-Test is invalid or incomplete. Please complete the form and try again.");
                return;
            }

            Dialogs.ShowLoading("Creating Field Test...");

            var newId = await Client.CreateFieldTest(new Api.FieldTestCreateDto
            {
                Manufacturer = Model.Manufacturer,
                Model = Model.ModelName,
                ModelYear = Model.ModelYear,
                Name = Model.TestName,
                Start = Model.StartDate,
                IsEbike = Model.IsEbike
            });
            // Commit runs before the id is checked, so the model is committed even when the server
            // returns no id.
            Model.Commit();

            // The loading overlay is hidden before the error is shown so it does not stay on
            // screen.
            if (!newId.HasValue)
            {
                Dialogs.HideLoading();
                Snackbar.ShowError("Failed to create field test!");
                return;
            }

            // The loading overlay is hidden after this lookup whether or not it returns a field
            // test.
            var createdFieldTest = await FieldTestService.LoadFieldTestWithDetailsAsync(newId.Value);
            Dialogs.HideLoading();

            if (createdFieldTest != null)
            {
                Snackbar.ShowSuccess("Succesfully created field test!");
                // Subscribers receive the fully loaded field test, not the creation DTO.
                MessagingCenter.Send(this, NewFieldTestCreatedMessage, createdFieldTest);
                await Shell.Current.Navigation.PopAsync();
            }
            else
            {
                Snackbar.ShowError("Failed to create field test!");
            }

        });


        public ICommand CancelCommand => CreateCommand(() =>
        {
            Shell.Current.Navigation.PopAsync();
        });

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            // Reset followed by Edit gives the form a fresh state each time the page appears.
            Model.Reset();
            Model.Edit();

            // The cache entry is keyed by the API method's name.
            var attrList = await OfflineCache.GetFromCacheIfOffline(
                x =>  Client.GetComponentAttributeListAsync(),  
                nameof(Client.GetComponentAttributeListAsync));


            if (attrList != null)
            {
                // ShortName is matched without regard to case. If nothing matches, attr is null,
                // so Attribute is null and Key falls back to Guid.Empty.
                var attr = attrList.FirstOrDefault(x => string.Equals(x.ShortName, "Manufacturer", StringComparison.OrdinalIgnoreCase));

                Manufacturer = new AttributeEditorViewModel
                {
                    Attribute = attr,
                    Value = null,
                    ChangeDate = DateTime.Now,
                    Id = Guid.Empty,
                    Key = attr?.Id ?? Guid.Empty,
               
                };
            }
            else
            {
                // When no list is available, a string-typed attribute named Manufacturer with an
                // empty key is used instead.
                Manufacturer = new AttributeEditorViewModel
                {
                    Attribute = new Api.ComponentAttributeDto
                    {
                        Name = "Manufacturer",
                        Unit = "",
                        Type = Api.ComponentAttributeType.String
                    },
                    Value = null,
                    ChangeDate = DateTime.Now,
                    Id = Guid.Empty,
                    Key = Guid.Empty,
            
                };
            }

            Manufacturer.Edit();
            // A new editor is built on every appearance, so this subscription is paired with the
            // removal in OnDisappearingAsync.
            Manufacturer.PropertyChanged += Manufacturer_PropertyChanged;



            await base.OnAppearingAsync(arg);
        }

        public override Task OnDisappearingAsync(CancellationToken arg)
        {
            if (Manufacturer != null)
            {
                Manufacturer.PropertyChanged -= Manufacturer_PropertyChanged;
                // Revert discards edits made in the editor that were not committed.
                Manufacturer.Revert();
            }
            return base.OnDisappearingAsync(arg);
        }

        private void Manufacturer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(AttributeEditorViewModel.Value))
            {
                // The cast requires Value to be a string or null; any other type throws
                // InvalidCastException.
                Model.Manufacturer = (string)Manufacturer.Value;
            }
        }

        /// <summary>
        /// A single static definition is shared by the sender and all subscribers of the
        /// created-test message.
        /// </summary>
        public static readonly MessageDefinition<FieldTestCreateViewModel, FieldTestWithExtras> NewFieldTestCreatedMessage = new MessageDefinition<FieldTestCreateViewModel, FieldTestWithExtras>();
    }
}
