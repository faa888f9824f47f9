using EvsaTra.ViewModels.Settings;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage  : MvvmContentPage<SettingsViewModel>
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		public SettingsPage()
		{
			InitializeComponent();
		}
		/// <summary>
        /// Refreshes View
        /// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			//Needs to be executed in this context again, otherwise screen not updated.
			if( !ViewModel.IsDeveloper )
			{
				if( TableView.Root.Contains( DeveloperSection ) )
				{
					TableView.Root.Remove( DeveloperSection );
				}
				if( TableView.Root.Contains( TrackerConfig ) )
				{
					TableView.Root.Remove( TrackerConfig );
				}
			}
			if( !ViewModel.IsFieldTester )
			{
				if( TableView.Root.Contains( FieldTestSection ) )
				{
					TableView.Root.Remove( FieldTestSection );
				}
			}
		}
	}
}
