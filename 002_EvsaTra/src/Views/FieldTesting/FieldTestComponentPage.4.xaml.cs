using Xamarin.Forms;

namespace EvsaTra.Views.FieldTesting
{
    public partial class FieldTestComponentPage : ContentPage
    {
        internal static DataTemplate CreateTestResultTemplate()
        {
            var dataTemplate = new DataTemplate(() => {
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
                ratingSlider.SetValue(RatingSlider.NumberOfItemsProperty, 5);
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
                noteEntry.SetBinding(Entry.TextProperty, "Note");
                grid.Children.Add(noteEntry);

                var frame = new Frame
                {
                    BackgroundColor = GetResource<Color>("BackgroundLevel2"),
                    Content = grid
                };

                return frame;
            });

            return dataTemplate;
        }

        private static T GetResource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            if (value is OnPlatform<T> onPlatform)
                return onPlatform;
            return (T)value;
        }
    }
}
