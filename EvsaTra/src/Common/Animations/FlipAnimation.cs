/*
 * A trigger action that cycles through named sibling elements. It finds the first visible one,
 * rotates it edge-on around the Y axis, hides it, then shows the next element and rotates that
 * into view. Elements are looked up by name in the sender's grandparent, and the last one wraps
 * around to the first.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EvsaTra.Common.Animations
{
    public class FlipAnimation : TriggerAction<VisualElement>
    {
        public string[] ElementNames { get; set; }


        protected override void Invoke(VisualElement sender)
        {
            // Keeps the same indices as ElementNames. Slots for empty names, or for names that
            // aren't found, stay null.
            var elements = new VisualElement[this.ElementNames.Length];
            var parent = (VisualElement) sender.Parent.Parent;

            for (var i = 0; i < this.ElementNames.Length; i++)
            {
                var name = this.ElementNames[i];
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                if (parent.FindByName<VisualElement>(name) is { } view)
                {
                    elements[i] = view;
                }
            }

            this.PerformAnimation(elements);
        }


        private static async Task Flip(VisualElement toShow, VisualElement toHide, uint timeout)
        {
            // The incoming view starts at -270 so that turning it to -360 brings it face-on just
            // after the outgoing view turns edge-on at -90. Resetting to 0 afterwards leaves the
            // same visible angle.
            toShow.RotationY = -270;
            await toHide.RotateYTo(-90, timeout, Easing.CubicInOut);
            toHide.IsVisible = false;
            toShow.IsVisible = true;
            await toShow.RotateYTo(-360, timeout, Easing.CubicInOut);
            toShow.RotationY = 0;
        }


        /// <summary>
        /// async void, so the trigger cannot await the flip.
        /// </summary>
        private async void PerformAnimation(VisualElement[] elements)
        {
            var timeout = 500u;
            for (var i = 0; i < elements.Length; i++)
            {
                var element = elements[i];
                if (element.IsVisible)
                {
                    // Example: with three elements and index 2 visible, nextIndex stays 0 and the
                    // flip wraps to the first element.
                    var nextIndex = 0;
                    if (i < elements.Length - 1)
                    {
                        nextIndex = i + 1;
                    }

                    await FlipAnimation.Flip(elements[nextIndex], element, timeout);
                    // Only the first visible element is flipped.
                    break;
                }
            }
        }
    }
}
