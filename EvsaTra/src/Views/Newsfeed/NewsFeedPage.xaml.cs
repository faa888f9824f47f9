/*
 * Builds the news feed page entirely in code: a pull-to-refresh view wraps a CollectionView fed by
 * the view model's NewsfeedCollection. The list loads more items as its end nears, and an
 * empty-state panel offers to start a recording. Each item is a fixed-height card with a preview
 * image behind a header (author, sport, start time, equipment), a title, a comment, a row of media
 * thumbnails and three key figures. InitializeComponent adds the icon resources that the item
 * template looks up on the page, while other styles, colors and converters fall back to
 * application resources.
 */
using EvsaTra.ViewModels.Newsfeed;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using EvsaTra.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.CommunityToolkit.UI.Views.Options;
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using EvsaTra.Core;
using EvsaTra.Core.Resources;
using Xamarin.CommunityToolkit.Effects;
using EvsaTra.Api.Models.Feed;

namespace EvsaTra.Views.Newsfeed {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class NewsFeedPage:MvvmContentPage<NewsfeedViewModel> {
		/// <summary>
		/// Assigned by InitializeComponent, which also registers these views in the page's name
		/// scope under the names "Page" and "ListView".
		/// </summary>
		private NewsFeedPage Page;
		private CollectionView ListView;

		/// <summary>
		/// IsRefreshing follows IsBusy one-way, so the spinner is driven by the view model.
		/// Selection is bound to Feed, and LoadMoreCommand runs when the list reaches its threshold
		/// of 3 remaining items. The empty panel shows only while ShowEmptyMessage is true.
		/// </summary>
		public NewsFeedPage () {
			InitializeComponent ();
		}

		#region Methods

		/// <summary>
		/// Creates the name scope if none exists and sets each StyleId only when it is empty. The
		/// three icons go into the page's own Resources, which is where CreateFeedItemView's
		/// FindResource finds them. Every other lookup uses GetStaticResource, which throws for a
		/// missing key, and each result is cast, so an entry of another type also throws.
		/// </summary>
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
			collectionView.SelectionMode = SelectionMode.Single;
			collectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
			collectionView.BackgroundColor = (Color)GetStaticResource("Background");

			var itemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
			{
				ItemSpacing = 5
			};
			collectionView.ItemsLayout = itemsLayout;

			collectionView.ItemTemplate = new DataTemplate(CreateFeedItemView);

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

		/// <summary>
		/// Looks in the page's Resources first and then the application's, so a page entry hides an
		/// application entry with the same key. A key found in neither throws KeyNotFoundException
		/// naming it.
		/// </summary>
		private object GetStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new KeyNotFoundException($"StaticResource not found for key {key}");
		}

		#endregion

		/// <summary>
		/// Uses the same page-then-application order as GetStaticResource, but the fallback reads
		/// Application.Current.Resources through its indexer instead of TryGetValue.
		/// </summary>
		private object FindResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}

		/// <summary>
		/// Builds one card per feed item, with bindings resolved against the item. The exception is
		/// the tap command, whose source is the page: ViewModel.TapItem is read from the page and
		/// receives the item through the "." parameter binding.
		/// </summary>
		private object CreateFeedItemView()
		{
			var frame = new Frame
			{
				IsClippedToBounds = true,
				CornerRadius = 5f,
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				BackgroundColor = (Color)FindResource("BackgroundLevel1")
			};
			frame.SetValue(TouchEffect.NativeAnimationProperty, false);
			frame.SetValue(TouchEffect.NativeAnimationColorProperty, (Color)FindResource("AccentOrange"));
			frame.SetBinding(TouchEffect.CommandProperty, new Binding("ViewModel.TapItem", source: this));
			frame.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

			var grid = new Grid
			{
				ColumnSpacing = 0,
				RowSpacing = 0,
				Margin = new Thickness(0)
			};
			// Seven fixed rows total 380 units. They are three 30-high rows (name, info, title), a
			// 20-high comment row, the 220-high media row, then 30 and 20 for key figure values
			// and captions.
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(220) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
			// Columns alternate a fixed 25-wide icon column with an equal star share. On a
			// 385-wide card, icons take 75 and each value column gets (385 − 75) / 3 ≈ 103.3.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var previewImage = new CachedImage
			{
				StyleId = "CachedImage",
				Margin = new Thickness(0),
				Aspect = Aspect.AspectFill,
				RetryCount = 3,
				LoadingPriority = LoadingPriority.Highest
			};
			Grid.SetColumn(previewImage, 0);
			Grid.SetRow(previewImage, 0);
			// Spans all 7 rows and 6 columns and is added first, so every later child is drawn
			// over it.
			Grid.SetRowSpan(previewImage, 7);
			Grid.SetColumnSpan(previewImage, 6);
			// The PreviewImageActivityIdToUrl converter turns the item's ActivityId into the image
			// source and receives 1024 as its parameter.
			previewImage.SetBinding(CachedImage.SourceProperty,
				new Binding("ActivityId", converter: (IValueConverter)FindResource("PreviewImageActivityIdToUrl"), converterParameter: 1024));
			grid.Children.Add(previewImage);

			var headerBackground = new BoxView
			{
				BackgroundColor = (Color)FindResource("BackgroundTransparent2"),
				Margin = new Thickness(0)
			};
			Grid.SetRow(headerBackground, 0);
			// Lays a translucent background over the preview image behind the four header rows:
			// name, info, title and comment.
			Grid.SetRowSpan(headerBackground, 4);
			Grid.SetColumnSpan(headerBackground, 6);
			Grid.SetColumn(headerBackground, 0);
			grid.Children.Add(headerBackground);

			var profileImage = new CachedImage
			{
				Margin = new Thickness(5),
				HeightRequest = 45,
				WidthRequest = 45,
				Aspect = Aspect.AspectFill,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RetryCount = 3,
				LoadingPriority = LoadingPriority.Highest
			};
			Grid.SetColumn(profileImage, 0);
			Grid.SetColumnSpan(profileImage, 2);
			Grid.SetRowSpan(profileImage, 2);
			Grid.SetRow(profileImage, 0);
			profileImage.SetBinding(CachedImage.SourceProperty,
				new Binding("ProfilePictureRelUrl", converter: (IValueConverter)FindResource("UriConverter")));
			profileImage.Transformations.Add(new CircleTransformation { BorderSize = 0, BorderHexColor = "#FF0000" });
			grid.Children.Add(profileImage);

			// The 40 left margin clears the profile picture. That image spans 45 plus a 5 margin
			// on each side and ends 55 from the card edge, while this label starts at 25 (column
			// 1) plus 40, which is 65.
			var nameLabel = new Label
			{
				Margin = new Thickness(40, 0, 0, 0),
				Style = (Style)FindResource("LabelLayer2TextStyle"),
				VerticalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn(nameLabel, 1);
			Grid.SetColumnSpan(nameLabel, 5);
			Grid.SetRow(nameLabel, 0);
			var nameText = new FormattedString();
			var firstNameSpan = new Span();
			firstNameSpan.SetBinding(Span.TextProperty, new Binding("FirstName"));
			nameText.Spans.Add(firstNameSpan);
			nameText.Spans.Add(new Span { Text = " " });
			var lastNameSpan = new Span();
			lastNameSpan.SetBinding(Span.TextProperty, new Binding("LastName"));
			nameText.Spans.Add(lastNameSpan);
			nameLabel.FormattedText = nameText;
			grid.Children.Add(nameLabel);

			var infoLabel = new Label
			{
				Margin = new Thickness(40, 0, 0, 0),
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow(infoLabel, 1);
			Grid.SetColumn(infoLabel, 1);
			Grid.SetColumnSpan(infoLabel, 5);
			var infoText = new FormattedString();
			var sportSpan = new Span
			{
				TextColor = (Color)FindResource("AccentBlue"),
				FontSize = 20
			};
			// Font family and glyph both come from the same SportType through two converters, so
			// they change together.
			sportSpan.SetBinding(Span.FontFamilyProperty,
				new Binding("SportType", converter: (IValueConverter)FindResource("SportTypeToIconFontFamilyConverter")));
			sportSpan.SetBinding(Span.TextProperty,
				new Binding("SportType", converter: (IValueConverter)FindResource("SportTypeIdToIconConverter")));
			infoText.Spans.Add(sportSpan);
			infoText.Spans.Add(new Span { Text = " " });
			var startTimeSpan = new Span();
			startTimeSpan.SetBinding(Span.TextProperty,
				new Binding("StartTimeEpoch", converter: (IValueConverter)FindResource("DateTimeConverter")));
			infoText.Spans.Add(startTimeSpan);
			infoText.Spans.Add(new Span { Text = "   " });
			var equipmentIconSpan = new Span
			{
				FontFamily = (string)FindResource("FontGlyph"),
				Text = "\uE136",
				TextColor = (Color)FindResource("AccentBlue"),
				FontSize = 14
			};
			infoText.Spans.Add(equipmentIconSpan);
			infoText.Spans.Add(new Span { Text = " " });
			var equipmentSpan = new Span();
			equipmentSpan.SetBinding(Span.TextProperty, new Binding("EquipmentName"));
			infoText.Spans.Add(equipmentSpan);
			infoLabel.FormattedText = infoText;
			grid.Children.Add(infoLabel);

			var titleLabel = new Label
			{
				Margin = new Thickness(5, 0),
				LineBreakMode = LineBreakMode.TailTruncation,
				FontSize = 20
			};
			Grid.SetRow(titleLabel, 2);
			Grid.SetColumn(titleLabel, 0);
			Grid.SetColumnSpan(titleLabel, 6);
			titleLabel.SetBinding(Label.TextProperty, new Binding("Name"));
			grid.Children.Add(titleLabel);

			var commentLabel = new Label
			{
				Margin = new Thickness(5, 0),
				LineBreakMode = LineBreakMode.TailTruncation
			};
			Grid.SetRow(commentLabel, 3);
			Grid.SetColumn(commentLabel, 0);
			Grid.SetColumnSpan(commentLabel, 6);
			commentLabel.SetBinding(Label.TextProperty, new Binding("Comment"));
			grid.Children.Add(commentLabel);

			var keyfigureBackground = new BoxView
			{
				BackgroundColor = (Color)FindResource("BackgroundTransparent2"),
				Margin = new Thickness(0)
			};
			Grid.SetRow(keyfigureBackground, 5);
			Grid.SetRowSpan(keyfigureBackground, 2);
			Grid.SetColumnSpan(keyfigureBackground, 6);
			Grid.SetColumn(keyfigureBackground, 0);
			grid.Children.Add(keyfigureBackground);

			// Each key figure uses a pair of columns (0/1 distance, 2/3 duration, 4/5 ascent). The
			// icon fills both bottom rows of the fixed column, and the value sits in row 5 with
			// its caption in row 6 of the star column after it.
			var distanceIcon = new Image
			{
				Margin = new Thickness(2.5),
				Source = (ImageSource)FindResource("IconStreet")
			};
			Grid.SetRow(distanceIcon, 5);
			Grid.SetRowSpan(distanceIcon, 2);
			Grid.SetColumn(distanceIcon, 0);
			grid.Children.Add(distanceIcon);

			var distanceLabel = new Label
			{
				Style = (Style)FindResource("LabelKeyfigureMedium")
			};
			Grid.SetColumn(distanceLabel, 1);
			Grid.SetRow(distanceLabel, 5);
			distanceLabel.SetBinding(Label.TextProperty,
				new Binding("DistanceKm", converter: (IValueConverter)FindResource("KeyfigureValueDisplayConverter"), converterParameter: Keyfigures.Distance));
			grid.Children.Add(distanceLabel);

			var distanceCaption = new Label
			{
				Text = KeyfigureResources.Dist,
				Style = (Style)FindResource("LabelKeyfigureMicro")
			};
			Grid.SetColumn(distanceCaption, 1);
			Grid.SetRow(distanceCaption, 6);
			grid.Children.Add(distanceCaption);

			var durationIcon = new Image
			{
				Margin = new Thickness(2.5),
				Source = (ImageSource)FindResource("IconDuration")
			};
			Grid.SetRow(durationIcon, 5);
			Grid.SetRowSpan(durationIcon, 2);
			Grid.SetColumn(durationIcon, 2);
			grid.Children.Add(durationIcon);

			var durationLabel = new Label
			{
				Padding = new Thickness(0),
				Style = (Style)FindResource("LabelKeyfigureMedium")
			};
			Grid.SetColumn(durationLabel, 3);
			Grid.SetRow(durationLabel, 5);
			durationLabel.SetBinding(Label.TextProperty,
				new Binding("Duration", converter: (IValueConverter)FindResource("KeyfigureValueDisplayConverter"), converterParameter: Keyfigures.TimeTotal));
			grid.Children.Add(durationLabel);

			var durationCaption = new Label
			{
				Text = KeyfigureResources.TimeTotal,
				Style = (Style)FindResource("LabelKeyfigureMicro")
			};
			Grid.SetColumn(durationCaption, 3);
			Grid.SetRow(durationCaption, 6);
			grid.Children.Add(durationCaption);

			var ascendIcon = new Image
			{
				Margin = new Thickness(2.5),
				Source = (ImageSource)FindResource("IconUp")
			};
			Grid.SetRow(ascendIcon, 5);
			Grid.SetRowSpan(ascendIcon, 2);
			Grid.SetColumn(ascendIcon, 4);
			grid.Children.Add(ascendIcon);

			var ascendLabel = new Label
			{
				Style = (Style)FindResource("LabelKeyfigureMedium")
			};
			Grid.SetColumn(ascendLabel, 5);
			Grid.SetRow(ascendLabel, 5);
			ascendLabel.SetBinding(Label.TextProperty,
				new Binding("PreviewAscElevation", converter: (IValueConverter)FindResource("KeyfigureValueDisplayConverter"), converterParameter: Keyfigures.Ascend));
			grid.Children.Add(ascendLabel);

			var ascendCaption = new Label
			{
				Text = KeyfigureResources.ascend,
				Style = (Style)FindResource("LabelKeyfigureMicro")
			};
			Grid.SetColumn(ascendCaption, 5);
			Grid.SetRow(ascendCaption, 6);
			grid.Children.Add(ascendCaption);

			// Right-aligned row of thumbnails at the bottom of the 220-high media row. It holds
			// one thumbnail per element of the item's ResultActivity3, each built by
			// CreateMediaItemView.
			var mediaLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness(0, 0, 15, 0),
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				HeightRequest = 50
			};
			mediaLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ResultActivity3"));
			Grid.SetRow(mediaLayout, 4);
			Grid.SetColumn(mediaLayout, 0);
			Grid.SetColumnSpan(mediaLayout, 6);
			BindableLayout.SetItemTemplate(mediaLayout, new DataTemplate(CreateMediaItemView));
			grid.Children.Add(mediaLayout);

			frame.Content = grid;
			return frame;
		}

		object CreateMediaItemView()
		{
			// The -15 right margin lets each next thumbnail overlap the previous one by 15 units.
			// The layout's 15 right margin offsets the overhang of the last one.
			var mediaImage = new CachedImage
			{
				HeightRequest = 50,
				FadeAnimationForCachedImages = true,
				DownsampleToViewSize = true,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(0, 0, -15, 0)
			};
			// When no UriConverter is found, the binding gets a null converter and passes RelUrl
			// without conversion.
			mediaImage.SetBinding(CachedImage.SourceProperty, new Binding(nameof(FeedMediaItem.RelUrl), converter: FindUriConverter()));
			mediaImage.Transformations.Add(new CircleTransformation
			{
				BorderSize = 1,
				BorderHexColor = "#333333"
			});
			return mediaImage;
		}

		/// <summary>
		/// Checks page resources first, then the application's, and tolerates a missing application
		/// or dictionary. It returns null when the key is absent or the found entry is not an
		/// IValueConverter, so unlike FindResource it never throws.
		/// </summary>
		IValueConverter FindUriConverter()
		{
			if (Resources != null && Resources.TryGetValue("UriConverter", out var pageConverter))
				return pageConverter as IValueConverter;

			object appConverter = null;
			Application.Current?.Resources?.TryGetValue("UriConverter", out appConverter);
			return appConverter as IValueConverter;
		}
	}
}
