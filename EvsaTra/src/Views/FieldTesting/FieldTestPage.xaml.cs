using EvsaTra.ViewModels.FieldTesting;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.FieldTesting
{
    /// <summary>
    /// Page for configuring a field test
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FieldTestPage : MvvmTabbedPage<FieldTestingViewModel>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FieldTestPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle page appearing
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Rebuilt on every appearance, since the handler is attached only while visible and
            // changes made meanwhile go unseen.
            GeneratePages();

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Generate the tabs for all the components
        /// </summary>
        private void GeneratePages()
        {
            // Clearing first stops rebuilds from duplicating tabs.
            Children.Clear();
            foreach (var c in ViewModel.Groupings)
            {
                Children.Add(new FieldTestComponentPage(c)
                {
                    Title = c.ComponentType.Name
                });
            }
        }

        /// <summary>
        /// Handle view model property change events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FieldTestingViewModel.ComponentTests))
            {
                GeneratePages();
            }
        }

        /// <summary>
        /// Cleanup resources
        /// </summary>
        protected override void OnDisappearing()
        {
            // Mirrors the subscription in OnAppearing; without it each appearance stacks another
            // handler, rebuilding tabs repeatedly.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            base.OnDisappearing();
        }
    }
}
