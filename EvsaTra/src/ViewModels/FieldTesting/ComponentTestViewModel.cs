/*
 * Presents one component test to the UI and keeps it editable. The constructor copies the
 * ComponentTest DTO and its ComponentType into observable collections, keeping only the goals,
 * customizations, pros and cons whose UserId matches the signed-in user. It also wires commands
 * that prompt through FieldTestService or IMediaService. Each add or delete handler changes both
 * the observable collection and the matching list on the DTO, so the two stay in step for code
 * that later reads the DTO. Setters raise PropertyChanged only when the value changes, and some
 * also raise it for dependent properties such as DisplayName and IsDefault.
 */
using Acr.UserDialogs;
using EvsaTra.Api;
using EvsaTra.Common.Converter;
using EvsaTra.Services;
using EvsaTra.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using ZiP.App.Mvvm.Utils.ObservableCollection;
using static EvsaTra.Services.FieldTestService;

namespace EvsaTra.ViewModels.FieldTesting
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand: each private setter compares against the stored
    /// value and calls OnPropertyChanged only on a change.
    /// </summary>
    public class ComponentTestViewModel : INotifyPropertyChanged
    {
        #region Fields

        private readonly IAppStateService appStateService;
        private readonly IUserDialogs dialogs;
        private readonly FieldTestService fieldTestService;
        private readonly IMediaService mediaService;
        private ObservableCollection<TestResultViewModel> goals;
        private ObservableCollection<AttributeEditorViewModel> technical;
        private ObservableCollection<AttributeEditorViewModel> customizations;
        private ObservableCollection<ProConViewModel> pros;
        private ObservableCollection<ProConViewModel> cons;
        private ObservableCollection<ComponentTestCommentDto> comments;
        private ObservableCollection<FieldTestMediaDto> media;
        private ICommand showGallery;
        private int index;
        /// <summary>
        /// The DTO that AddNote, DeleteNote, AddMedia, AddPro and AddCon change directly, next to
        /// the observable collections.
        /// </summary>
        private ComponentTestDto componentTest;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// All collection properties stay null until Init runs at the end, so nothing may read them
        /// before construction finishes.
        /// </summary>
        public ComponentTestViewModel(int index, ComponentTestDto test, ComponentTypeDto type, FieldTestService fieldTestService, IMediaService mediaService, IUserDialogs dialogs, IAppStateService appStateService)
        {
            this.fieldTestService = fieldTestService;
            this.mediaService = mediaService;
            this.dialogs = dialogs;
            this.appStateService = appStateService;
            Index = index;
            ComponentTest = test;
            ComponentType = type;
            // The lambda hands this view model to the service, so the service's prompt can work on
            // this component test; the captured parameter and the field refer to the same
            // instance.
            AddNewCustomizationCommand = new Command(async () => await fieldTestService.PromptAddCustomization(this));
            AddProCommand = new Command(AddPro);
            AddConCommand = new Command(AddCon);
            AddNoteCommand = new Command(AddNote);
            DeleteNoteCommand = new Command<ComponentTestCommentDto>(DeleteNote);
            AddTestCaseCommand = new Command(AddTestCase);
            AddMediaCommand = new Command(AddMedia);
            // Init runs last because it reads appStateService and ComponentTest's lists, which the
            // assignments above must already have set.
            Init(test, type);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Built from the DTO's Technical entries through GetTechnicalDetail. With Index 3,
        /// Manufacturer "Foo" and no Model, it yields "3. Foo - "; with neither value set, it
        /// yields "3. Unknown".
        /// </summary>
        public string DisplayName
        {
            get
            {
                var brand = GetTechnicalDetail("Manufacturer");
                var model = GetTechnicalDetail("Model");
                if(string.IsNullOrEmpty(brand) && string.IsNullOrEmpty(model))
                    return $"{Index}. Unknown";
                return $"{Index}. {brand} - {model}";
            }
        }

        public ObservableCollection<TestResultViewModel> Goals
        {
            get => goals;
            private set
            {
                // ObservableCollection does not override Equals, so this is a reference check: a
                // new collection holding the same items still counts as a change.
                if(Equals(Goals, value))
                    return;

                goals = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<AttributeEditorViewModel> Technical
        {
            get => technical;
            private set
            {
                if(Equals(Technical, value))
                    return;

                technical = value;
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged();
            }
        }

        public ObservableCollection<AttributeEditorViewModel> Customizations
        {
            get => customizations;
            private set
            {
                if(Equals(Customizations, value))
                    return;

                customizations = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProConViewModel> Pros
        {
            get => pros;
            private set
            {
                if(Equals(Pros, value))
                    return;

                pros = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ProConViewModel> Cons
        {
            get => cons;
            private set
            {
                if(Equals(Cons, value))
                    return;

                cons = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ComponentTestCommentDto> Comments
        {
            get => comments;
            private set
            {
                if(Equals(Comments, value))
                    return;

                comments = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<FieldTestMediaDto> Media
        {
            get => media;
            private set
            {
                if(Equals(Media, value))
                    return;

                media = value;
                OnPropertyChanged();
            }
        }

        public ICommand AddNewCustomizationCommand { get; }

        public ICommand AddNoteCommand { get; }

        public ICommand DeleteNoteCommand { get; }

        public ICommand AddMediaCommand { get; }

        public ICommand AddProCommand { get; }

        public ICommand AddConCommand { get; }

        public ICommand AddTestCaseCommand { get; }

        /// <summary>
        /// Assigned only in Init, because the command captures the current user's id.
        /// </summary>
        public ICommand ShowGallery
        {
            get => showGallery;
            private set
            {
                if(Equals(showGallery, value))
                    return;

                showGallery = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public int Index
        {
            get => index;
            set
            {
                // Index is the only public setter here; DisplayName is raised too because its text
                // begins with the index.
                if(index == value)
                    return;

                index = value;
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged();
            }
        }

        public ComponentTestDto ComponentTest
        {
            get => componentTest;
            private set
            {
                // Replacing the DTO also raises DisplayName and IsDefault, since both are read
                // from it.
                if(Equals(componentTest, value))
                    return;

                componentTest = value;
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged(nameof(IsDefault));
                OnPropertyChanged();
            }
        }

        public ComponentTypeDto ComponentType { get; }

        /// <summary>
        /// Reports false when no DTO is set.
        /// </summary>
        public bool IsDefault => ComponentTest?.IsDefault ?? false;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Finds the type attribute by short name, ignoring case, then finds the Technical entry
        /// whose Key equals that attribute's Id. It returns the entry's value as text. The result
        /// is "" when the type has no such attribute, but null when the attribute exists and the
        /// test has no entry or the value is null. DisplayName treats both of these as empty.
        /// </summary>
        public string GetTechnicalDetail(string attributeShortName)
        {
            var attribute = ComponentType.Attributes.FirstOrDefault(x => string.Equals(x.ShortName, attributeShortName, StringComparison.OrdinalIgnoreCase));
            if(attribute != null)
            {
                var entry = ComponentTest.Technical.FirstOrDefault(x => x.Key == attribute.Id);
                return entry?.Value?.ToString();
            }
            return "";
        }

        private void Init(ComponentTestDto test, ComponentTypeDto type)
        {
            // Throws NullReferenceException if AppState or UserInfo is null, so a user must be
            // signed in before this view model is built.
            var userId = appStateService.AppState.UserInfo.Id;
            // Only the current user's goals are kept, and each is put into edit mode before it is
            // shown.
            Goals = new ObservableCollection<TestResultViewModel>(test.Goals.Where(x => x.UserId == userId)
                                                                           .Select(x =>
                                                                           {
                                                                               var vm = TestResultViewModel.Create(type, x);
                                                                               vm.Edit();
                                                                               return vm;
                                                                           }));

            // Unlike the other lists, Technical is not filtered by user and its items are not put
            // into edit mode. Attribute is null when the type has no attribute with the entry's
            // Key. A missing ChangeDate becomes the default DateTimeOffset before it is converted
            // to local time.
            Technical = new ObservableCollection<AttributeEditorViewModel>(test.Technical.Select(x => new AttributeEditorViewModel
            {
                Attribute = type.Attributes.FirstOrDefault(a => a.Id == x.Key),
                ChangeDate = x.ChangeDate.GetValueOrDefault().LocalDateTime,
                Id = x.Id,
                Key = x.Key,
                Value = x.Value
            }));

            // Customizations are filtered to the current user, and each editor starts in edit
            // mode, as the goals do.
            Customizations = new ObservableCollection<AttributeEditorViewModel>(test.Customization.Where(x => x.UserId == userId)
                                                                                            .Select(x =>
                                                                                            {
                                                                                                var vm = new AttributeEditorViewModel
                                                                                                {
                                                                                                    Attribute = type.Attributes.FirstOrDefault(t => t.Id == x.Key),
                                                                                                    ChangeDate = x.ChangeDate.GetValueOrDefault().LocalDateTime,
                                                                                                    Id = x.Id,
                                                                                                    Key = x.Key,
                                                                                                    Value = x.Value
                                                                                                };
                                                                                                vm.Edit();
                                                                                                return vm;
                                                                                            }));

            // A null Pros, Cons, Media or Comments list on the DTO is replaced by an empty list, so
            // that AddPro, AddCon, AddMedia and AddNote can add to the DTO as well.
            Pros = new ObservableCollection<ProConViewModel>((test.Pros ??= new List<ProConDto>()).Where(x => x.UserId == userId)
                                                                                                             .Select(x => ProConViewModel.Create(x)));
            Cons = new ObservableCollection<ProConViewModel>((test.Cons ??= new List<ProConDto>()).Where(x => x.UserId == userId)
                                                                                                             .Select(x => ProConViewModel.Create(x)));
            // Media and Comments hold every user's entries; the gallery filters media by user only
            // when it opens.
            Media = new ObservableCollection<FieldTestMediaDto>(test.Media ??= new List<FieldTestMediaDto>());
            Comments = new ObservableCollection<ComponentTestCommentDto>(test.Comments ??= new List<ComponentTestCommentDto>());
            // The filter runs each time the command executes, so media added later by AddMedia
            // appear too. Each RelUrl becomes an absolute URI before the modal Gallery page is
            // pushed over the Shell's navigation.
            ShowGallery = new Command(async () =>
                                      {
                                          var list = Media.Where(x => x.UserId == userId)
                                                          .Select(x => new GalleryImage
                                                                         {
                                                                             Path = MediaUtil.GetAbsoluteUri(x.RelUrl)
                                                                                             .AbsoluteUri
                                                                         })
                                                          .ToList();

                                          await Shell.Current
                                                     .Navigation
                                                     .PushModalAsync(new Gallery(list));
                                      });
        }

        /// <summary>
        /// The method is async void so the Command can call it. A null result from the prompt means
        /// nothing is added. The note goes into both Comments and the DTO list, which Init made
        /// non-null.
        /// </summary>
        public async void AddNote()
        {
            var note = await fieldTestService.AddNotePromptAsync(this);
            if(note != null)
            {
                Comments.Add(note);
                ComponentTest.Comments.Add(note);
            }
        }

        /// <summary>
        /// The same note reference is removed from both lists, and only after the service's prompt
        /// returns true.
        /// </summary>
        public async void DeleteNote(ComponentTestCommentDto note)
        {
            if(await fieldTestService.DeleteNotePromptAsync(note))
            {
                Comments.Remove(note);
                ComponentTest.Comments.Remove(note);
            }
        }

        /// <summary>
        /// Nothing happens if picking returns null or a result that is not ok, or if the upload
        /// returns null.
        /// </summary>
        public async void AddMedia()
        {
            var result = await mediaService.PickOrCaptureMultipleAsync();
            if(result != null && result.IsOk)
            {
                var uploaded = await fieldTestService.AddMedia(ComponentTest.FieldTestId, ComponentTest.Id, result.Value);
                if(uploaded != null)
                {
                    // The is-test also drops null entries, because is is false for null, so only
                    // actual FieldTestMediaDto items reach either list.
                    var dtos = uploaded.Where(x => x is FieldTestMediaDto)
                                       .ToArray();
                    Media.AddRange(dtos);
                    // ComponentTest.Media gets a new list instead of being added to in place;
                    // Init has made the current list non-null.
                    ComponentTest.Media = ComponentTest.Media.Concat(dtos).ToList();
                }
            }
        }

        /// <summary>
        /// The service prompt receives the DTO, the type and the label "Pro". The collection gets a
        /// ProConViewModel wrapper, while the DTO list gets the raw ProConDto.
        /// </summary>
        public async void AddPro()
        {
            var pro = await fieldTestService.PromptAddProCon(ComponentTest, ComponentType, "Pro");
            if(pro != null)
            {
                Pros.Add(ProConViewModel.Create(pro));
                ComponentTest.Pros.Add(pro);
            }
        }

        /// <summary>
        /// Mirrors AddPro with the label "Con"; ComponentTest.Cons cannot be null here because Init
        /// replaced a null list.
        /// </summary>
        public async void AddCon()
        {
            var con = await fieldTestService.PromptAddProCon(ComponentTest, ComponentType, "Con");
            if(con != null)
            {
                Cons.Add(ProConViewModel.Create(con));
                ComponentTest.Cons.Add(con);
            }
        }

        /// <summary>
        /// Uses only the type name, so two tests of the same component type produce the same text.
        /// </summary>
        public override string ToString()
        {
            return "ComponentTest: " + ComponentType.Name;
        }

        /// <summary>
        /// The service receives this view model and handles the whole test-case prompt.
        /// </summary>
        public async void AddTestCase()
        {
            await fieldTestService.PromptTestCase(this);
        }

        #endregion Methods

        #region INotifying stuff

        /// <inheritdoc cref="INotifyPropertyChanged"/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this without an
        /// argument; dependent properties are passed with nameof.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #region Property changed (Fody)

        [global::System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "3.4.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        protected void OnPropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate to a local first keeps a subscriber removed after the null
            // check from causing a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
        #endregion Property changed (Fody)

        #endregion INotifying stuff
    }
}
