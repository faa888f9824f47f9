/*
 * Takes the IsSelection flag from a Shell navigation query parameter and copies it to the page's
 * view model whenever it changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Routes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(IsSelection), nameof(IsSelection))]
    public partial class RoutesPage
    {
        private bool _isSelection;

        public RoutesPage()
        {
            InitializeComponent();
        }

        public bool IsSelection
        {
            get => _isSelection;
            set
            {
                // An unchanged value returns early, so neither the view model nor listeners are
                // updated again.
                if (_isSelection == value) return;
                _isSelection = value;
                OnIsSelectionChanged();
                OnPropertyChanged();
            }
        }

        public void OnIsSelectionChanged()
        {
            ViewModel.IsSelection = IsSelection;
        }
    }
}
