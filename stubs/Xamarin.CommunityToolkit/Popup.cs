// Stand-in for the Xamarin.CommunityToolkit popups: a popup holds its content and completes its
// Result when dismissed; it is never drawn.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class PopupDismissedEventArgs : EventArgs
    {
        public PopupDismissedEventArgs(object result) => Result = result;
        public object Result { get; }
    }

    [ContentProperty(nameof(Content))]
    public class Popup<T> : VisualElement
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Popup<T>),
            propertyChanged: (b, o, n) => ((Popup<T>)b).OnContentChanged((View)n));

        readonly TaskCompletionSource<T> result = new TaskCompletionSource<T>();

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public Size Size { get; set; }
        /// <summary>
        /// Nothing taps outside in this stub, so a popup closes only through Dismiss; the toolkit
        /// closes a light-dismiss popup on a tap outside it.
        /// </summary>
        public bool IsLightDismissEnabled { get; set; } = true;
        public Task<T> Result => result.Task;

        public event EventHandler<PopupDismissedEventArgs> Dismissed;

        public void Dismiss(T value)
        {
            result.TrySetResult(value);
            Dismissed?.Invoke(this, new PopupDismissedEventArgs(value));
        }

        void OnContentChanged(View view)
        {
            if (view == null) return;
            view.Parent = this;
            SetInheritedBindingContext(view, BindingContext);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null) SetInheritedBindingContext(Content, BindingContext);
        }
    }
}

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public class MessageOptions
    {
        public string Message { get; set; }
    }

    public class SnackBarOptions
    {
        public MessageOptions MessageOptions { get; set; }
        public Color BackgroundColor { get; set; }
    }
}
