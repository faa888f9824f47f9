using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.FieldTesting
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FieldTestComponentPage : ContentPage
	{
		public FieldTestComponentPage ()
		{
			InitializeComponent ();
		}
	}
}
