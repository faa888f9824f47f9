/*
 * Rating control made of a horizontal stack of Image views, one per item. Changing NumberOfItems
 * discards and rebuilds every image with its own tap command and then refreshes the sources.
 * Changing SelectedPosition or either image source only reassigns the sources on the existing
 * images. A tap writes its position into SelectedPosition, which binds two-way by default, so a
 * bound view model receives the new rating and the property-changed callback repaints the row.
 */
using System.Linq;
using Xamarin.Forms;

namespace EvsaTra.Views.FieldTesting
{
    /// <summary>
    /// A row of NumberOfItems images; tapping item n sets SelectedPosition to n (1-based, 0 means no rating).
    /// Items up to SelectedPosition show SelectedImageSource, the others ImageSource.
    /// </summary>
    public class RatingSlider : ContentView
    {
        public static readonly BindableProperty NumberOfItemsProperty = BindableProperty.Create(nameof(NumberOfItems), typeof(int),
            typeof(RatingSlider), 0, propertyChanged: (b, o, n) => ((RatingSlider)b).CreateItems());

        /// <summary>
        /// Two-way by default, so a binding without an explicit mode still writes taps back to its
        /// source.
        /// </summary>
        public static readonly BindableProperty SelectedPositionProperty = BindableProperty.Create(nameof(SelectedPosition), typeof(int),
            typeof(RatingSlider), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((RatingSlider)b).UpdateItems());

        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource),
            typeof(RatingSlider), null, propertyChanged: (b, o, n) => ((RatingSlider)b).UpdateItems());

        public static readonly BindableProperty SelectedImageSourceProperty = BindableProperty.Create(nameof(SelectedImageSource), typeof(ImageSource),
            typeof(RatingSlider), null, propertyChanged: (b, o, n) => ((RatingSlider)b).UpdateItems());

        private readonly StackLayout items = new StackLayout { Orientation = StackOrientation.Horizontal };

        public RatingSlider()
        {
            Content = items;
        }

        public int NumberOfItems
        {
            get => (int)GetValue(NumberOfItemsProperty);
            set => SetValue(NumberOfItemsProperty, value);
        }

        public int SelectedPosition
        {
            get => (int)GetValue(SelectedPositionProperty);
            set => SetValue(SelectedPositionProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public ImageSource SelectedImageSource
        {
            get => (ImageSource)GetValue(SelectedImageSourceProperty);
            set => SetValue(SelectedImageSourceProperty, value);
        }

        private void CreateItems()
        {
            items.Children.Clear();
            for (var i = 1; i <= NumberOfItems; i++)
            {
                // Copies the loop variable, because a C# for-loop variable is shared by all
                // iterations. Capturing i directly would make every tap set NumberOfItems + 1.
                var position = i;
                var image = new Image { StyleId = "rating " + position };
                image.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedPosition = position) });
                items.Children.Add(image);
            }

            // New images have no source until this call assigns one.
            UpdateItems();
        }

        private void UpdateItems()
        {
            // The index is 0-based and positions are 1-based. With SelectedPosition 3 of 5,
            // indices 0–2 get SelectedImageSource and indices 3–4 get ImageSource. A value of 0 or
            // less marks none, and a value above NumberOfItems marks all.
            foreach (var (image, index) in items.Children.OfType<Image>().Select((x, i) => (x, i)))
                image.Source = index < SelectedPosition ? SelectedImageSource : ImageSource;
        }
    }
}
