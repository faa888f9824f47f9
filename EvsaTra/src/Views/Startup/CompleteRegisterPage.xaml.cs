/*
 * Code-behind for a Xamarin.Forms page whose base is typed to RegisterViewModel, with XAML
 * compiled at build time.
 */
using Autofac;
using EvsaTra.ViewModels.Startup;
using EvsaTra.ViewModels.User;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Startup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompleteRegisterPage : MvvmContentPage<RegisterViewModel>
    {
        public CompleteRegisterPage()
        {
            // Builds the page's XAML-declared controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
