/*
 * A trigger action that collapses or expands a named element found in the sender's grandparent. It
 * animates opacity and HeightRequest together over 500 ms with CubicInOut. The target's
 * HeightRequest from the first invoke is remembered and used as the height when the element
 * expands again.
 */
using System;
using Xamarin.Forms;

namespace EvsaTra.Common.Animations
{
    public class CollapseAnimation : TriggerAction<VisualElement>
    {
        /// <summary>
        /// Set only on the first successful lookup, because of ??=, so later collapses don't
        /// overwrite the remembered expanded height.
        /// </summary>
        private double? heightRequest;

        public string TargetElement { get; set; }

        public bool Expand { get; set; }


        protected override void Invoke(VisualElement sender)
        {
            if (TargetElement != null)
            {
                // Nothing happens if the sender, its parent or its grandparent is missing, or if
                // the grandparent isn't a VisualElement.
                if (sender?.Parent?.Parent is VisualElement parent)
                {
                    if (parent.FindByName<VisualElement>(TargetElement) is { } view)
                    {
                        this.heightRequest ??= view.HeightRequest;
                        this.PerformAnimation(view);
                    }
                }
            }
        }


        private void PerformAnimation(VisualElement viewToHide)
        {
            // Cancels any running animations on the target so a new trigger doesn't fight the
            // previous fade and height tween.
            viewToHide.CancelAnimations();

            // Expands only when the laid-out height is effectively zero, and collapses only when
            // it is nonzero. In any other case the call does nothing. With no remembered height it
            // animates to -1.
            if (Math.Abs(viewToHide.Height) < 0.001 && this.Expand)
            {
                viewToHide.FadeTo(1, 500, Easing.CubicInOut);
                viewToHide.HeightRequestTo(this.heightRequest ?? -1, 500, Easing.CubicInOut);
            }
            else if (Math.Abs(viewToHide.Height) > 0 && !this.Expand)
            {
                viewToHide.FadeTo(0, 500, Easing.CubicInOut);
                viewToHide.HeightRequestTo(0, 500, Easing.CubicInOut);
            }

        }
    }
}
