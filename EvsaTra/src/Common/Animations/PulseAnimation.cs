/*
 * A trigger action that starts the repeating opacity pulse on its sender when StartAnimation is
 * true. Otherwise it stops the pulse and fades the sender back to full opacity. A null sender is
 * ignored.
 */
using Xamarin.Forms;

namespace EvsaTra.Common.Animations
{
    public class PulseAnimation: TriggerAction<VisualElement>
    {
        public bool StartAnimation { get; set; }


        protected override void Invoke(VisualElement sender)
        {
            if (sender != null)
            {
                if (this.StartAnimation)
                {
                    AnimationUtil.Pulse(sender);
                }
                else
                {
                    AnimationUtil.EndPulse(sender);
                }
            }
        }
    }
}
