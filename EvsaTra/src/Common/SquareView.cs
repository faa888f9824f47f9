/*
 * Keeps the view square: measuring uses the width constraint for both axes, and each allocation
 * requests a height equal to the width.
 */
using Xamarin.Forms;

namespace EvsaTra.Common
{
    public class SquareView : ContentView
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            HeightRequest = Width;
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return base.OnMeasure(widthConstraint, widthConstraint);
        }
    }
}
