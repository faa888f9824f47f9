// Stand-in for the Xamarin.Forms.PinchZoomImage package: a view that holds its content;
// pinch zooming is a touch-screen gesture, so nothing zooms here.
namespace Xamarin.Forms.PinchZoomImage
{
    public class PinchZoom : ContentView
    {
    }
}
