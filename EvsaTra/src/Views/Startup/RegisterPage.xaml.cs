/*
 * Registration page: its button validates the first step through the view model and only then
 * opens the completion page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Startup
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage
    {
        public RegisterPage()
        {
            InitializeComponent();
        }
        private void Button_OnClicked(object sender, EventArgs e)
        {
            // A failed check leaves the user on this page.
            if (ViewModel.ValidateFirstStep())
            {
                Navigation.PushAsync(new CompleteRegisterPage(), true);
            }
        }
    }
}
