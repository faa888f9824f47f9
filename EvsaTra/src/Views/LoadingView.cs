/*
 * Centred, always-running 100x100 activity indicator used as a loading placeholder.
 */
using Xamarin.Forms;

namespace EvsaTra.Views
{
    /// <summary>
    ///     Shows the loading view
    /// </summary>
    public class LoadingView : ContentView
    {
        public LoadingView()
        {
            Content = new ActivityIndicator
                      {
                          IsRunning = true,
                          VerticalOptions = LayoutOptions.Center,
                          HorizontalOptions = LayoutOptions.Center,
                          HeightRequest = 100,
                          WidthRequest = 100
                      };
        }
    }
}
