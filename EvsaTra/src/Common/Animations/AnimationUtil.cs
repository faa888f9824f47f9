/*
 * Extension methods for Xamarin.Forms animations on a VisualElement. One pair runs a repeating
 * opacity pulse and stops it, fading the view back to full opacity. Another is a general awaitable
 * tween between two values that calls an update callback each frame. A height-request helper is
 * built on that tween.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EvsaTra.Common.Animations
{
    /// <summary>
    /// Extensions for animations
    /// </summary>
    public static class AnimationUtil
    {
        public static void Pulse(this VisualElement view)
        {
            // Stops any running pulse on this view before a new one is committed under the same
            // name.
            view.AbortAnimation("Pulse");
            // Parent animation with two child segments: the first half fades in from 0 to 1 with
            // CubicIn, and the second half fades out from 1 to 0 with CubicOut.
            var animation = new Animation();

            animation.Add(0, 0.5, new Animation(alpha => view.Opacity = alpha, 0, 1, Easing.CubicIn));
            animation.Add(0.5, 1, new Animation(alpha => view.Opacity = alpha, 1, 0, Easing.CubicOut));


            // Runs at a 16 ms frame rate with a 2000 ms cycle, so each half takes 1000 ms. The
            // repeat callback always returns true, so the pulse loops until it is aborted by name.
            animation.Commit(view, "Pulse", 16, 2000, repeat: () => true);
        }


        public static void EndPulse(this VisualElement view)
        {
            view.AbortAnimation("Pulse");
            // An aborted pulse can leave the view partly transparent, so this fades it back to
            // opacity 1 with the default length.
            view.FadeTo(1);
        }


        public static Task<bool> AnimateTo(this VisualElement view, double start, double end, string name, Action<VisualElement, double> updateAction, uint length = 250, Easing easing = null)
        {
            easing ??= Easing.Linear;
            var tcs = new TaskCompletionSource<bool>();

            // The per-frame callback holds the view weakly and skips updates once the view has
            // been collected.
            var weakView = new WeakReference<VisualElement>(view);
            var animation = new Animation(f =>
                                          {
                                              if (!weakView.TryGetTarget(out var viewToAnimate))
                                              {
                                                  return;
                                              }

                                              updateAction(viewToAnimate, f);
                                          }, start, end, easing);

            // The finished callback completes the task with the animation's cancelled flag.
            animation.Commit(view, name, length: length, finished: (f, a) => tcs.SetResult(a));

            return tcs.Task;
        }


        public static Task<bool> HeightRequestTo(this VisualElement view, double height, uint length = 250, Easing easing = null)
        {
            return AnimateTo(view, view.HeightRequest, height, nameof(HeightRequestTo), (v, value) => v.HeightRequest = value, length, easing);
        }
    }
}
