/*
 * Code-behind for a XAML-compiled resource dictionary; the constructor loads its resources through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fonts : ResourceDictionary
    {
        public Fonts()
        {
            InitializeComponent();
        }
    }
}
