using EvsaTra.ViewModels.FieldTesting;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.FieldTesting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FieldTestComponentPage : ContentPage
    {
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
    }
}
