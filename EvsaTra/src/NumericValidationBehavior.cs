/*
 * Colours an entry's text red while it does not parse as a number, by handling text changes for as
 * long as the behaviour is attached.
 */
using Xamarin.Forms;

namespace EvsaTra
{
    /// <summary>
    /// Colours an entry's text red while it is no number.
    /// </summary>
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            // Subscribing on attach and unsubscribing on detach keeps the entry from holding a
            // handler after the behaviour is removed.
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// Parsing follows the current culture; empty text fails and turns red.
        /// </summary>
        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            ((Entry)sender).TextColor = double.TryParse(args.NewTextValue, out _) ? Color.Default : Color.Red;
        }
    }
}
