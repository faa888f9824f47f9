// Stand-in for the dotMorten.Xamarin.Forms AutoSuggestBox package: a text box that keeps its text and
// suggestion list and raises TextChanged with the reason of the change; nothing is drawn.
using System;
using System.Collections;
using Xamarin.Forms;

namespace dotMorten.Xamarin.Forms
{
    public enum AutoSuggestionBoxTextChangeReason { UserInput, ProgrammaticChange }

    public class AutoSuggestBoxTextChangedEventArgs : EventArgs
    {
        public AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason reason) => Reason = reason;
        public AutoSuggestionBoxTextChangeReason Reason { get; }
    }

    public class AutoSuggestBox : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AutoSuggestBox), string.Empty, BindingMode.OneWay,
            propertyChanged: (b, o, n) => ((AutoSuggestBox)b).TextChanged?.Invoke(b, new AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason.ProgrammaticChange)));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IList ItemsSource { get; set; }
        public Color TextColor { get; set; }

        public event EventHandler<AutoSuggestBoxTextChangedEventArgs> TextChanged;
    }
}
