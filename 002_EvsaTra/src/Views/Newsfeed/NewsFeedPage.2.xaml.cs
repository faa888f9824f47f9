using System.Collections.Generic;

using EvsaTra.Resources;
using EvsaTra.ViewModels.Newsfeed;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Views.Newsfeed
{
    public partial class NewsFeedPage : MvvmContentPage<NewsfeedViewModel>
    {
        #region Methods

        private void InitializeComponent()
        {
            var grid = new Grid();
            var refreshView = new RefreshView();
            var collectionView = new CollectionView();

            var scope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, scope);
            scope.RegisterName("Page", this);
            if (StyleId == null)
                StyleId = "Page";
            scope.RegisterName("ListView", collectionView);
            if (collectionView.StyleId == null)
                collectionView.StyleId = "ListView";
            Page = this;
            ListView = collectionView;

            BackgroundColor = (Color)GetStaticResource("Background");
            Title = AppResources.NewsFeed;

            var iconStreet = new FontImageSource
            {
                FontFamily = (string)GetStaticResource("FontGlyph"),
                Glyph = "\uE024",
                Color = (Color)GetStaticResource("AccentOrange"),
                Size = (double)GetStaticResource("IconSizeMedium")
            };
            Resources.Add("IconStreet", iconStreet);

            var iconDuration = new FontImageSource
            {
                FontFamily = (string)GetStaticResource("FontSport"),
                Glyph = "\uE60F",
                Color = (Color)GetStaticResource("AccentOrange"),
                Size = (double)GetStaticResource("IconSizeMedium")
            };
            Resources.Add("IconDuration", iconDuration);

            var iconUp = new FontImageSource
            {
                FontFamily = (string)GetStaticResource("FontGlyph"),
                Glyph = "\uE093",
                Color = (Color)GetStaticResource("AccentOrange"),
                Size = (double)GetStaticResource("IconSizeMedium")
            };
            Resources.Add("IconUp", iconUp);

            refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsBusy", BindingMode.OneWay));
            refreshView.Padding = new Thickness(5);

            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("NewsfeedCollection"));
            collectionView.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("Feed"));
            collectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreCommand"));
            collectionView.RemainingItemsThreshold = 3;
            collectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
            collectionView.BackgroundColor = (Color)GetStaticResource("Background");

            var itemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 5
            };
            collectionView.ItemsLayout = itemsLayout;

            var itemTemplate = new FeedItemTemplate { root = this };
            collectionView.ItemTemplate = new DataTemplate(itemTemplate.LoadDataTemplate);

            var emptyLayout = new StackLayout
            {
                Margin = new Thickness(0, 100, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            emptyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowEmptyMessage"));

            var emptyIcon = new FontImageSource
            {
                FontFamily = (string)GetStaticResource("FontMaterial"),
                Glyph = "\uE7F3",
                Color = (Color)GetStaticResource("AccentOrange"),
                Size = 75
            };
            var emptyImage = new Image
            {
                Margin = new Thickness(10),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = emptyIcon
            };
            emptyLayout.Children.Add(emptyImage);

            var headerLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetStaticResource("LabelHeader"),
                Text = AppResources.Newsfeed_Empty_Header,
                Margin = new Thickness(0, 10, 0, 0)
            };
            emptyLayout.Children.Add(headerLabel);

            var subTitleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = AppResources.NewsFeed_Empty_SubTitle1,
                TextColor = (Color)GetStaticResource("TextDisabled"),
                Margin = new Thickness(0, 10, 0, 20)
            };
            emptyLayout.Children.Add(subTitleLabel);

            var startRecordingButton = new Button
            {
                Style = (Style)GetStaticResource("ButtonOrange")
            };
            startRecordingButton.SetBinding(Button.CommandProperty, new Binding("StartRecording"));
            startRecordingButton.Text = AppResources.Newsfeed_Empty_StartRecordBtn;
            var startRecordingIcon = new FontImageSource
            {
                FontFamily = (string)GetStaticResource("FontGlyph"),
                Glyph = "\uE072",
                Size = (double)GetStaticResource("IconSizeMedium"),
                Color = (Color)GetStaticResource("TextColor")
            };
            startRecordingButton.ImageSource = startRecordingIcon;
            emptyLayout.Children.Add(startRecordingButton);

            collectionView.EmptyView = emptyLayout;
            refreshView.Content = collectionView;
            grid.Children.Add(refreshView);
            Content = grid;
        }

        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        #endregion
    }
}
