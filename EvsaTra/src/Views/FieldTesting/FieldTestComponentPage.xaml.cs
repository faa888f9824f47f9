/*
 * Shows one ComponentTestGroupingViewModel and gives the named XAML layouts (TechnicalList,
 * CustomizationList, GoalList, ProList, ConList, NoteList, MediaList) item or empty-view templates
 * built in code. Each template creates fresh views per item and binds them to that item. The
 * exception is the note swipe action, which binds through the page to the view model's
 * SelectedItem. Resources are found in several ways: page then application for styles and the
 * pro/con background, application only in the static test result template, and through
 * CommentTemplate's parent list for notes. The XAML must be loaded before any template is
 * assigned.
 */
using EvsaTra.ViewModels.FieldTesting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using EvsaTra.Api;
using EvsaTra.Resources;
using ZiP.App.Mvvm;
using System.Collections.Generic;

namespace EvsaTra.Views.FieldTesting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FieldTestComponentPage : ContentPage
    {
        public FieldTestComponentPage(ComponentTestGroupingViewModel vm)
        {
            // Must run first, because it loads the XAML and assigns the named layouts that the
            // following lines attach templates to.
            InitializeComponent();
            BindableLayout.SetItemTemplate(TechnicalList, CreateAttributeSummaryTemplate());
            BindableLayout.SetItemTemplate(CustomizationList, CreateAttributeEditorTemplate());
            BindableLayout.SetItemTemplate(GoalList, CreateTestResultTemplate());
            BindableLayout.SetItemTemplate(ProList, CreateProConTemplate());
            // Pros and cons share one template method, but each call builds its own DataTemplate
            // instance.
            BindableLayout.SetItemTemplate(ConList, CreateProConTemplate());
            BindableLayout.SetItemTemplate(NoteList, new DataTemplate(() =>
            {
                var delete = new SwipeItem { Text = "Delete" };
                // The binding source is the page, so the path goes from the page's view model to
                // its SelectedItem's DeleteNoteCommand. The "." parameter binding passes the
                // swiped note itself.
                delete.SetBinding(MenuItem.CommandProperty, new Binding("BindingContext.SelectedItem.DeleteNoteCommand", source: this));
                delete.SetBinding(MenuItem.CommandParameterProperty, ".");
                // The page is passed as the only parent, so the note card's colors are looked up
                // in the page's resources before the application's.
                return new SwipeView { RightItems = { delete }, Content = (View)new CommentTemplate { parentValues = new object[] { this } }.LoadDataTemplate() };
            }));
            // Used while MediaList has no items, and shows a fixed localized text.
            BindableLayout.SetEmptyViewTemplate(MediaList, new DataTemplate(() => new EmptyMediaTemplate { root = this }.LoadDataTemplate()));

            BindingContext = vm;
        }

        /// <summary>
        /// Null when the binding context is unset or is not a ComponentTestGroupingViewModel,
        /// because of the as-cast.
        /// </summary>
        public ComponentTestGroupingViewModel ViewModel => BindingContext as ComponentTestGroupingViewModel;

        /// <summary>
        /// Shows one attribute as name, a literal colon, value and unit side by side. Name and unit
        /// come from the item's Attribute, and the value comes from the item itself.
        /// </summary>
        private DataTemplate CreateAttributeSummaryTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Attribute.Name");
                layout.Children.Add(nameLabel);

                layout.Children.Add(new Label { Text = ":" });

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, nameof(AttributeEditorViewModel.Value));
                layout.Children.Add(valueLabel);

                var unitLabel = new Label();
                unitLabel.SetBinding(Label.TextProperty, "Attribute.Unit");
                layout.Children.Add(unitLabel);

                return layout;
            });
        }

        /// <summary>
        /// Two-row grid with the name spanning both columns on top. Below it, the editor takes the
        /// star column and the unit label the auto-sized column, so a longer unit narrows the
        /// editor.
        /// </summary>
        private DataTemplate CreateAttributeEditorTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "Attribute.Name");
                grid.Children.Add(nameLabel);

                var editor = new ComponentAttributeEditor();
                Grid.SetRow(editor, 1);
                Grid.SetColumn(editor, 0);
                // Binds the editor to the whole item through "." rather than to one of its
                // properties.
                editor.SetBinding(ComponentAttributeEditor.AttributeValueProperty, ".");
                grid.Children.Add(editor);

                var unitLabel = new Label();
                Grid.SetRow(unitLabel, 1);
                Grid.SetColumn(unitLabel, 1);
                unitLabel.Style = FindStyle("LabelKeyfigureMicro");
                unitLabel.SetBinding(Label.TextProperty, "Attribute.Unit");
                grid.Children.Add(unitLabel);

                return grid;
            });
        }

        /// <summary>
        /// Page resources take precedence over application resources, and the found entry is cast
        /// to Style.
        /// </summary>
        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }

            return (Style)Application.Current.Resources[key];
        }

        /// <summary>
        /// Static, so it cannot reach page resources, and every resource comes through GetResource
        /// from the application dictionary. The grid has two equal rows and columns: name and
        /// rating share the first row, and the note entry spans both columns below. The grid sits
        /// inside a BackgroundLevel2 frame.
        /// </summary>
        internal static DataTemplate CreateTestResultTemplate()
        {
            return new DataTemplate(() => {
                var grid = new Grid
                {
                    ColumnDefinitions = {
                new ColumnDefinition(),
                new ColumnDefinition()
            },

                    RowDefinitions = {
                new RowDefinition(),
                new RowDefinition()
            }
                };

                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                grid.Children.Add(nameLabel);

                var ratingSlider = new RatingSlider
                {
                    HeightRequest = 50,
                    WidthRequest = 250,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(ratingSlider, 0);
                Grid.SetColumn(ratingSlider, 1);
                // Setting 5 triggers CreateItems at once, which builds five images before any
                // image source exists. The two image-source assignments below then fill them
                // through UpdateItems.
                ratingSlider.SetValue(RatingSlider.NumberOfItemsProperty, 5);
                // Two-way, so tapping the third image writes 3 into the item's Rating. A Rating
                // changed in code repaints the row.
                ratingSlider.SetBinding(RatingSlider.SelectedPositionProperty, new Binding("Rating", mode: BindingMode.TwoWay));
                ratingSlider.SetValue(RatingSlider.ImageSourceProperty, new Xamarin.Forms.FontImageSource
                {
                    FontFamily = GetResource<string>("FontMaterial"),
                    Glyph = "\uE83A",
                    Color = GetResource<Color>("AccentOrange"),
                    Size = 40
                });
                ratingSlider.SetValue(RatingSlider.SelectedImageSourceProperty, new Xamarin.Forms.FontImageSource
                {
                    FontFamily = GetResource<string>("FontMaterial"),
                    Glyph = "\uE838",
                    Color = GetResource<Color>("AccentOrange"),
                    Size = 40
                });
                grid.Children.Add(ratingSlider);

                var noteEntry = new Entry
                {
                    Placeholder = "Note"
                };
                Grid.SetRow(noteEntry, 1);
                Grid.SetColumnSpan(noteEntry, 2);
                Grid.SetColumn(noteEntry, 0);
                // Entry.Text binds two-way by default, so typed notes flow back into Note.
                noteEntry.SetBinding(Entry.TextProperty, "Note");
                grid.Children.Add(noteEntry);

                return new Frame
                {
                    BackgroundColor = GetResource<Color>("BackgroundLevel2"),
                    Content = grid
                };
            });
        }

        /// <summary>
        /// An OnPlatform&lt;T&gt; entry is converted by its implicit operator to the current
        /// platform's value. Any other entry is cast directly, which throws InvalidCastException if
        /// its type is not T.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            if (value is OnPlatform<T> onPlatform)
                return onPlatform;
            return (T)value;
        }

        /// <summary>
        /// Places the header above the text inside a frame. Unlike the test result template, a
        /// missing or non-Color BackgroundLevel2 leaves the frame's default background instead of
        /// throwing.
        /// </summary>
        private DataTemplate CreateProConTemplate()
        {
            return new DataTemplate(() =>
            {
                var header = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                header.SetBinding(Label.TextProperty, nameof(ProConViewModel.Header));

                var text = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                text.SetBinding(Label.TextProperty, nameof(ProConViewModel.Text));

                var content = new StackLayout();
                content.Children.Add(header);
                content.Children.Add(text);

                var frame = new Frame
                {
                    Content = content
                };
                if (TryFindResource("BackgroundLevel2", out var background) && background is Color color)
                {
                    frame.BackgroundColor = color;
                }

                return frame;
            });
        }

        /// <summary>
        /// Lookup that does not throw: it checks the page, then the application (either may be
        /// absent), and otherwise returns false with value set to null.
        /// </summary>
        private bool TryFindResource(string key, out object value)
        {
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return true;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return true;
            }

            value = null;
            return false;
        }

        private sealed partial class CommentTemplate {

            internal object[] parentValues;

            /// <summary>
            /// Builds a note card. The header line holds first name, last name and Indate,
            /// formatted as day.month.two-digit year and 24-hour time in 12-point TextLight. The
            /// note text follows on its own label.
            /// </summary>
            internal object LoadDataTemplate() {
                var frame = new Frame();
                // FindResource throws for a missing key, and this cast throws if the entry is not
                // a Color.
                frame.BackgroundColor = (Color)FindResource("BackgroundLevel1");
                frame.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(5.0));
                frame.SetValue(View.MarginProperty, new Thickness(0.0));

                var stack = new StackLayout();
                stack.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);

                var formattedText = new FormattedString();

                var firstNameSpan = new Span();
                firstNameSpan.SetBinding(Span.TextProperty, new Binding("FirstName"));
                formattedText.Spans.Add(firstNameSpan);

                var firstSeparator = new Span();
                firstSeparator.SetValue(Span.TextProperty, " ");
                formattedText.Spans.Add(firstSeparator);

                var lastNameSpan = new Span();
                lastNameSpan.SetBinding(Span.TextProperty, new Binding("LastName"));
                formattedText.Spans.Add(lastNameSpan);

                var secondSeparator = new Span();
                secondSeparator.SetValue(Span.TextProperty, " ");
                formattedText.Spans.Add(secondSeparator);

                var dateSpan = new Span();
                dateSpan.SetValue(Span.FontSizeProperty, 12.0);
                dateSpan.TextColor = (Color)FindResource("TextLight");
                dateSpan.SetBinding(Span.TextProperty, new Binding("Indate", stringFormat: "{0:dd.MM.yy HH:mm}"));
                formattedText.Spans.Add(dateSpan);

                var headerLabel = new Label();
                headerLabel.SetValue(Label.FormattedTextProperty, formattedText);
                stack.Children.Add(headerLabel);

                var textLabel = new Label();
                textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
                stack.Children.Add(textLabel);

                frame.SetValue(ContentView.ContentProperty, stack);
                return frame;
            }

            /// <summary>
            /// Checks each parent in array order, skipping anything that is not a VisualElement,
            /// then the application resources. A key found nowhere throws KeyNotFoundException
            /// naming the key.
            /// </summary>
            private object FindResource(string key) {
                if (parentValues != null) {
                    foreach (var parent in parentValues) {
                        if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }

        private sealed class EmptyMediaTemplate {

            internal object[] parentValues;

            internal FieldTestComponentPage root;

            /// <summary>
            /// Each call returns a new label holding the localized empty-media text.
            /// </summary>
            internal object LoadDataTemplate() {
                var label = new Label();
                label.SetValue(Label.TextProperty, AppResources.RecordingDetailMediaEmptyView);
                return label;
            }
        }

        private sealed partial class MediaItemTemplate {

            internal object[] parentValues;

            internal FieldTestComponentPage root;
        }
    }
}
