/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using EvsaTra.Core;
using Xamarin.Forms.Xaml;
using XF = Xamarin.Forms;

namespace EvsaTra.Views.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActivityHeaderView : XF.ContentView
	{
		public ActivityHeaderView()
		{
			// Builds the elements declared in the paired XAML; named fields stay null until this
			// runs.
			InitializeComponent();
		}
	}
}
