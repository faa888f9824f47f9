/*
 * Builds the recordings list entirely in code. InitializeComponent creates the toolbar sync item,
 * the page-level icon resources, an empty/busy state grid and a ListView, all bound by string path
 * to the page's BindingContext. The constructor then merges the application resources into the
 * page and gives the ListView a card template for each RecordingItem. The constructor depends on
 * that order, because the template reads the icon keys and the ListView field that
 * InitializeComponent fills in. Tapping a card runs a TouchEffect command on the page's ViewModel,
 * with the tapped item as its parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EvsaTra.ViewModels.Recordings;
using EvsaTra.Models;
using EvsaTra.Resources;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Markup;

using EvsaTra.Core;

namespace EvsaTra.Views.Recordings
{
    [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordingsListPage : MvvmContentPage<RecordingsViewModel>
    {
        /// <summary>
        /// Holds the page itself; InitializeComponent sets it and also registers the page under the
        /// name "Page" in its name scope.
        /// </summary>
        private RecordingsListPage Page;
        /// <summary>
        /// Null until InitializeComponent creates the list; the constructor needs it set before
        /// assigning the item template.
        /// </summary>
        private ListView ListView;

        public RecordingsListPage()
        {
            // Must run first: it creates ListView and adds IconSync, IconCalendar, IconStreet,
            // IconDuration and IconUp to the page's own Resources, which the template below looks
            // up by key.
            InitializeComponent();
            // The template reads app resources through the page's; app keys (added last) win over the themes'.
            foreach (var d in Application.Current.Resources.MergedDictionaries) Resources.MergedDictionaries.Add(d);
            // Adds the application dictionary itself, so keys defined directly on it, and not only
            // in its merged dictionaries, resolve through this page's Resources indexer.
            Resources.MergedDictionaries.Add(Application.Current.Resources);

            // The factory runs each time the list needs a new cell, so every resource lookup below
            // repeats per cell; the bindings have no source, so they read from the cell's item, a
            // RecordingItem.
            var template = new DataTemplate(() =>
            {
                // Four fixed rows of 30, 25, 30 and 20 units, and six columns that alternate a
                // 25-unit icon column with an equal-weight 2* value column, so on 325 units of
                // width each value column gets (325 - 75) / 3, about 83. Row 0 holds the icon, the
                // name and the sync icon, which shows only while IsSync is false; the name's
                // 30-unit right margin makes it truncate before that icon. Row 1 holds the date,
                // and rows 2 and 3 hold three value-over-caption pairs whose icons span both rows.
                var grid = new Grid
                {
                    Padding = 0,
                    RowDefinitions =
                    {
                        new RowDefinition {Height = 30},
                        new RowDefinition {Height = 25},
                        new RowDefinition {Height = 30},
                        new RowDefinition {Height = 20},
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = 25},
                        new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                        new ColumnDefinition {Width = 25},
                        new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                        new ColumnDefinition {Width = 25},
                        new ColumnDefinition {Width = new GridLength(2, GridUnitType.Star)},
                    }
                };

                //append icon
                grid.Children.Add(new Image
                {
                    Source = new FontImageSource {Size = 25, Color = (Color)Resources["AccentOrange"]}
                        .Bind(FontImageSource.GlyphProperty, nameof(RecordingItem.SportType), converter: Resources["SportTypeIdToIconConverter"] as IValueConverter)
                        .Bind(FontImageSource.FontFamilyProperty, nameof(RecordingItem.SportType), converter: Resources["SportTypeToIconFontFamilyConverter"] as IValueConverter),
                }.Row(0).Column(0));

                //name of recording
                grid.Children.Add(new Label
                {
                    Margin = new Thickness(0, 0, 30, 0),
                    FontSize = 18,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = (Color)Resources["TextColor"],
                }.Row(0).Column(1).ColumnSpan(5)
                .Bind(Label.TextProperty, nameof(RecordingItem.Name)));

                //sync icon
                grid.Children.Add(new Image
                    {
                        HorizontalOptions = LayoutOptions.End,
                        Margin = 5,
                        VerticalOptions = LayoutOptions.Center,
                        Source = (ImageSource)Resources["IconSync"],
                    }
                    .Row(0).Column(5)
                    .Bind(IsVisibleProperty, nameof(RecordingItem.IsSync), converter: Resources["InverseBoolConverter"] as IValueConverter));


                //append calendar icon
                grid.Children.Add(new Image
                {
                    Source = (ImageSource)Resources["IconCalendar"],
                }.Row(1).Column(0));

                //display date from
                grid.Children.Add(new Label()
                    .Row(1).Column(1).ColumnSpan(4)
                    .Bind(Label.TextProperty, nameof(RecordingItem.StartDate))
                    .Invoke(label => label.TextColor = (Color)Resources["TextColor"])
                    .Invoke(x => x.VerticalTextAlignment = TextAlignment.Center));


                //append street icon
                grid.Children.Add(new Image
                {
                    Margin = 2,
                    Source = (ImageSource)Resources["IconStreet"],
                }.Row(2).RowSpan(2).Column(0));

                //display distance
                grid.Children.Add(new Label().Column(1).Row(2).Bind(Label.TextProperty, nameof(RecordingItem.Distance),
                        converter: Resources["KeyfigureValueDisplayConverter"] as IValueConverter, converterParameter: Keyfigures.Distance)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMedium"])
                    .Invoke(x => x.VerticalTextAlignment = TextAlignment.End));

                //label km
                grid.Children.Add(new Label
                    {
                        Text = Core.Resources.KeyfigureResources.Dist,
                        VerticalTextAlignment = TextAlignment.Start,
                    }
                    .Column(1).Row(3)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMicro"]));


                //append duration icon
                grid.Children.Add(new Image
                {
                    Margin = 2,
                    Source = (ImageSource)Resources["IconDuration"],
                }.Row(2).RowSpan(2).Column(2));

                //display duration
                grid.Children.Add(new Label().Column(3).Row(2).Bind(Label.TextProperty, nameof(RecordingItem.Duration), 
                        converter: Resources["KeyfigureValueDisplayConverter"] as IValueConverter, converterParameter: Keyfigures.TimeTotal)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMedium"])
                    .Invoke(x => x.VerticalTextAlignment = TextAlignment.End));

                //label duration
                grid.Children.Add(new Label
                    {
                        Text = Core.Resources.KeyfigureResources.TimeTotal,
                        VerticalTextAlignment = TextAlignment.Start,
                    }
                    .Column(3).Row(3)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMicro"]));


                //append ascend icon
                grid.Children.Add(new Image
                {
                    Margin = 2,
                    Source = (ImageSource)Resources["IconUp"],
                }.Row(2).RowSpan(2).Column(4));

                //display ascend
                grid.Children.Add(new Label().Column(5).Row(2).Bind(Label.TextProperty, nameof(RecordingItem.Ascend), 
                        converter: Resources["KeyfigureValueDisplayConverter"] as IValueConverter, converterParameter: Keyfigures.Ascend)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMedium"])
                    .Invoke(x => x.VerticalTextAlignment = TextAlignment.End));

                //label ascend
                grid.Children.Add(new Label
                    {
                        Text = Core.Resources.KeyfigureResources.ascend,
                        VerticalTextAlignment = TextAlignment.Start,
                    }
                    .Column(5).Row(3)
                    .Invoke(x => x.Style = (Style)Resources["LabelKeyfigureMicro"]));

                     // The cell's context is the item, so the tap command is bound with source:
                     // this to ViewModel.TapRecord on the page, while the parameter path "."
                     // passes the tapped RecordingItem itself.
                     return new ViewCell
                    {
                        View = new Frame
                        {
                            CornerRadius = 5,
                            Margin = 5,
                            Padding = 5,
                            BackgroundColor = (Color)Resources["BackgroundLevel1"],
                            Content = grid,
                        }
                        .Bind(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandProperty, $"ViewModel.{nameof(RecordingsViewModel.TapRecord)}", source: this)
                        .Bind(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandParameterProperty, ".")
                        .Invoke(frame => Xamarin.CommunityToolkit.Effects.TouchEffect.SetNativeAnimation(frame, true))
                        .Invoke(frame => Xamarin.CommunityToolkit.Effects.TouchEffect.SetNativeAnimationColor(frame, (Color)Resources["AccentOrange"])),
                    };
            });

            // Set only after InitializeComponent has created the ListView; every row uses this one
            // template.
            ListView.ItemTemplate = template;

        }

        /// <summary>
        /// Resources.Add throws on a key already present, so this runs once per page instance, from
        /// the constructor. The state grid and the list swap on HasItems; with no items, the state
        /// grid shows the busy indicator while IsBusy is true and the empty-view text otherwise.
        /// Pull-to-refresh runs SyncLastWeek, and IsRefreshing follows IsBusy one way, so its
        /// spinner stops only when the view model clears IsBusy. The toolbar item runs
        /// SyncActivitiesCommand instead.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Page", this);
            if (this.StyleId == null)
                this.StyleId = "Page";
            this.Page = this;

            this.Title = AppResources.Recordings;
            this.BackgroundColor = (Color)Application.Current.Resources["Background"];

            var syncItem = new ToolbarItem
            {
                Text = AppResources.CommonSync,
                IconImageSource = new FontImageSource { Size = 25, Glyph = "\ue031", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontGlyph"] }
            };
            syncItem.SetBinding(MenuItem.CommandProperty, "SyncActivitiesCommand");
            this.ToolbarItems.Add(syncItem);

            this.Resources.Add("IconStreet", new FontImageSource { Size = 25, Glyph = "\ue024", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontGlyph"] });
            this.Resources.Add("IconDuration", new FontImageSource { Size = 25, Glyph = "\ue60f", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontSport"] });
            this.Resources.Add("IconUp", new FontImageSource { Size = 25, Glyph = "\ue093", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontGlyph"] });
            this.Resources.Add("IconCalendar", new FontImageSource { Size = 25, Glyph = "\ue109", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontGlyph"] });
            this.Resources.Add("IconSync", new FontImageSource { Size = 25, Glyph = "\ue031", Color = (Color)Application.Current.Resources["AccentOrange"], FontFamily = (string)Application.Current.Resources["FontGlyph"] });

            var inverseBoolConverter = (IValueConverter)Application.Current.Resources["InverseBoolConverter"];

            var emptyLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = AppResources.RecordingsEmptyView,
                TextColor = (Color)Application.Current.Resources["TextColor"]
            };
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: inverseBoolConverter));

            var busyIndicator = new ActivityIndicator
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            var stateGrid = new Grid
            {
                Children = { emptyLabel, busyIndicator }
            };
            stateGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasItems", converter: inverseBoolConverter));

            var listView = ListView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                BackgroundColor = (Color)Application.Current.Resources["Background"],
                SeparatorVisibility = SeparatorVisibility.None,
                SelectionMode = ListViewSelectionMode.None,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
            };
            listView.SetBinding(VisualElement.IsVisibleProperty, "HasItems");
            listView.SetBinding(ListView.IsRefreshingProperty, "IsBusy", BindingMode.OneWay);
            listView.SetBinding(ListView.RefreshCommandProperty, "SyncLastWeek");
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Items");

            this.Content = new Grid
            {
                Children = { stateGrid, listView }
            };
        }
    }
}
