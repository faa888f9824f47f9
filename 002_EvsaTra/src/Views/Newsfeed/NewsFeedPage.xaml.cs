using EvsaTra.ViewModels.Newsfeed;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Newsfeed {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class NewsFeedPage:MvvmContentPage<NewsfeedViewModel> {
		public NewsFeedPage () {
			InitializeComponent ();
		}
		double currentY = 0;
	}
}
