/*
 * A behavior that keeps three named child elements in step with a bindable tracking status. The
 * start element goes with StoppedTracking, the stop/pause element with Tracking, and the resume
 * element with Paused. The names are plain properties; the elements are looked up in the attached
 * element on a status change and cached until detach. A change between two known statuses flips
 * the old element out and the new one in. A change from null only sets visibility, so just the
 * matching element shows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Common.Behaviors;
using EvsaTra.Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Common.Animations
{
    public class FlipBehavior : BehaviorBase<VisualElement>
    {
        /// <summary>
        /// The change callback passes the old and new values to TrackingStatusChanged on the owning
        /// behavior instance.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status),
                                                                                          typeof(TrackingStatus?),
                                                                                          typeof(FlipBehavior),
                                                                                          propertyChanged: (bindable, oldValue, newValue) =>
                                                                                                           {
                                                                                                               (bindable as FlipBehavior)?.TrackingStatusChanged((TrackingStatus?) oldValue, (TrackingStatus?) newValue);
                                                                                                           });

        private string startElement;
        private string stopPauseElement;
        private string resumeElement;

        private VisualElement startElementInternal;
        private VisualElement stopPauseElementInternal;
        private VisualElement resumeElementInternal;

        /// <summary>
        /// Equal names (ordinal) are ignored. A changed name doesn't re-resolve an element that is
        /// already cached, because GetElement looks up only empty fields.
        /// </summary>
        public string StartElement
        {
            get => this.startElement;
            set
            {
                if (string.Equals(this.startElement, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.startElement = value;
                this.OnPropertyChanged(nameof(StartElement));
            }
        }


        public string StopPauseElement
        {
            get => this.stopPauseElement;
            set
            {
                if (string.Equals(this.stopPauseElement, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.stopPauseElement = value;
                this.OnPropertyChanged(nameof(StopPauseElement));
            }
        }


        public string ResumeElement
        {
            get => this.resumeElement;
            set
            {
                if (string.Equals(this.resumeElement, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.resumeElement = value;
                this.OnPropertyChanged(nameof(ResumeElement));
            }
        }

        public TrackingStatus? Status
        {
            get => (TrackingStatus?) GetValue(FlipBehavior.StatusProperty);
            set
            {
                // Equal values return early, so SetValue and the extra notification are skipped.
                if (Status == value)
                {
                    return;
                }
                SetValue(FlipBehavior.StatusProperty, value);
                this.OnPropertyChanged(nameof(Status));
            }
        }


        protected override void OnDetachingFrom(VisualElement bindable)
        {
            base.OnDetachingFrom(bindable);
            // Cleared so that reattaching resolves the names again against the new associated
            // object.
            this.startElementInternal = null;
            this.resumeElementInternal = null;
            this.stopPauseElementInternal = null;
        }


        private VisualElement GetVisualForState(TrackingStatus status)
        {
            switch (status)
            {
                case TrackingStatus.StoppedTracking:
                    return this.startElementInternal;
                case TrackingStatus.Tracking:
                    return this.stopPauseElementInternal;
                case TrackingStatus.Paused:
                    return this.resumeElementInternal;
                default:
                    // Any status outside the three mapped values throws.
                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
            }
        }


        private async void TrackingStatusChanged(TrackingStatus? oldValue, TrackingStatus? newValue)
        {
            // All three elements are resolved on every change, before either branch runs. A name
            // that can't be found throws here even when the new value is null.
            this.GetElement(ref this.startElementInternal, this.StartElement, nameof(StartElement));
            this.GetElement(ref this.resumeElementInternal, this.ResumeElement, nameof(ResumeElement));
            this.GetElement(ref this.stopPauseElementInternal, this.StopPauseElement, nameof(StopPauseElement));

            if (oldValue.HasValue && newValue.HasValue)
            {
                // Example: going from Tracking to Paused flips the stop/pause element out and the
                // resume element in over 500 ms per half.
                await Flip(this.GetVisualForState(newValue.Value), this.GetVisualForState(oldValue.Value), 500);
            }
            else if (newValue != null)
            {
                // Used on the first assignment from null: there is no animation, and each mapped
                // element is made visible only when its status equals the new one.
                foreach (var trackingStatus in Enum.GetValues(typeof(TrackingStatus)).Cast<TrackingStatus>())
                {
                    var visualForState = this.GetVisualForState(trackingStatus);
                    visualForState.IsVisible = newValue == trackingStatus;
                }
            }
        }

        private void GetElement(ref VisualElement element, string elementNameValue, string elementNameProperty)
        {
            // Looks up the element only while the cache is empty. If the name can't be found, it
            // throws with both the property name and the name that was searched.
            if (element == null)
            {
                element = this.AssociatedObject.FindByName<VisualElement>(elementNameValue);
                if (element == null)
                {
                    throw new Exception($"FlipAnimation: {elementNameProperty} not found: {elementNameValue}");
                }
            }
        }


        /// <summary>
        /// Same rotation sequence as in FlipAnimation, but with SpringIn easing on the outgoing
        /// element and SpringOut on the incoming one.
        /// </summary>
        private static async Task Flip(VisualElement toShow, VisualElement toHide, uint timeout)
        {
            toShow.RotationY = -270;
            await toHide.RotateYTo(-90, timeout, Easing.SpringIn);
            toHide.IsVisible = false;
            toShow.IsVisible = true;
            await toShow.RotateYTo(-360, timeout, Easing.SpringOut);
            toShow.RotationY = 0;
        }
    }
}
