// Stand-in for the Xamarin.CommunityToolkit NumericValidationBehavior: IsValid tells whether the
// entry's text is empty or a number.
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors
{
    public class NumericValidationBehavior : Behavior<Entry>
    {
        public bool IsValid { get; private set; } = true;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// Only parses the text; the toolkit's behavior also checks minimum and maximum values and
        /// decimal places.
        /// </summary>
        void OnTextChanged(object sender, TextChangedEventArgs e)
            => IsValid = string.IsNullOrEmpty(e.NewTextValue) || double.TryParse(e.NewTextValue, NumberStyles.Float, CultureInfo.CurrentCulture, out _);
    }
}
