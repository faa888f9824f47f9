/*
 * Xamarin.Forms page for a FieldTestSelectionViewModel that enables the iOS safe area and keeps a
 * selection-mode flag fixed at construction. It copies the flag into the view model each time it
 * appears, and hands each new view model a delegate that scrolls the page's CollectionView to a
 * group.
 */
using EvsaTra.ViewModels.Cockpit;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Cockpit
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FieldTestSelectionView : MvvmContentPage<FieldTestSelectionViewModel>
	{
		public bool IsSelection { get; }

		public FieldTestSelectionView() : this(false)
		{
		}

		public FieldTestSelectionView(bool isSelection = false)
		{
			IsSelection = isSelection;

			InitializeComponent();

			On<iOS>().SetUseSafeArea(true);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// The flag is copied on every appearance, so a view model assigned after construction
			// still gets it.
			if (ViewModel != null)
			{
				ViewModel.IsSelection = IsSelection;
			}
		}

		protected override void OnViewModelChanged(FieldTestSelectionViewModel oldViewModel, FieldTestSelectionViewModel newViewModel)
		{
			// The view model triggers scrolling only through this delegate.
			newViewModel.ScrollTo = new System.Action<FieldTestGroupItem>((group) =>
			{
				this.CollectionView.ScrollTo(group);
			});
		}
	}
}
