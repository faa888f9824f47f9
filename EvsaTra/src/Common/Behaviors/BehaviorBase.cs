using System;
using Xamarin.Forms;

namespace EvsaTra.Common.Behaviors
{
    /// <summary>
    /// A behavior that knows its element and shares the element's binding context, so its own
    /// bindable properties can be bound in XAML.
    /// </summary>
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnElementBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnElementBindingContextChanged;
            AssociatedObject = null;
        }

        private void OnElementBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject?.BindingContext;
        }
    }
}
