using Xamarin.Forms;

namespace EvsaTra.Common.Controls
{
    /// <summary>
    /// A switch cell whose text colour can be set.
    /// </summary>
    public class ZipSwitchCell : SwitchCell
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ZipSwitchCell), Color.Default);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }
}
