using EvsaTra.Resources;
using EvsaTra.ViewModels.Recordings;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Recordings
{
    [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordingsListPage : MvvmContentPage<RecordingsViewModel>
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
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

            var listView = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                BackgroundColor = (Color)Application.Current.Resources["Background"],
                SeparatorVisibility = SeparatorVisibility.None,
                SelectionMode = ListViewSelectionMode.None,
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(() => new RecordingsDataTemplate())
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
