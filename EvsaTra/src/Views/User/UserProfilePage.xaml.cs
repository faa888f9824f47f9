/*
 * Code-behind for a page whose XAML is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.User
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UserProfilePage : MvvmContentPage<ViewModels.User.UserProfileViewModel>
	{
		public UserProfilePage()
		{
			// Builds the controls declared in the paired XAML.
			InitializeComponent();
		}
	}
}
