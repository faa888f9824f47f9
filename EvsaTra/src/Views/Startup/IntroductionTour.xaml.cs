using EvsaTra.Config;
using EvsaTra.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Startup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntroductionTour : ContentPage
    {
        public IntroductionTour()
        {
            InitializeComponent();
        }

        private void SkipButton_OnClicked(object sender, EventArgs e)
        {
            // Set before the page swap so the flag is already stored when the tour is left.
            AppSettings.TourCompleted = true;
            // Replacing MainPage drops the tour from the navigation stack, so Back cannot return
            // to it.
            Application.Current.MainPage = new LoginRegisterNavigationPage(new SelectionPage());
        }
    }
}
