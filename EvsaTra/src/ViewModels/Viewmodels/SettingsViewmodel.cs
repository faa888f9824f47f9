/*
 * Builds a page titled with the recording's name, whose single entry edits the item's SettingsName
 * two-way, so typing writes straight back into the RecordingItem used as binding context.
 */
using EvsaTra.Helper;
using EvsaTra.Models;
using Xamarin.Forms;

namespace EvsaTra.ViewModels.Viewmodels
{
    /// <summary>
    /// Page that edits the settings name of one recording.
    /// </summary>
    public class SettingsViewmodel : ContentPage
    {
        public SettingsViewmodel(RecordingItem item, ServiceProvider provider)
        {
            Title = item.Name;
            BindingContext = item;
            var entry = new Entry();
            entry.SetBinding(Entry.TextProperty, nameof(RecordingItem.SettingsName), BindingMode.TwoWay);
            Content = new StackLayout { Padding = 10, Children = { entry } };
        }
    }
}
