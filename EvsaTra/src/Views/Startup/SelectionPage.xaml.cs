/*
 * Startup choice between registering and logging in: each time the page appears both buttons grow
 * from zero scale, register first and login a quarter second later, and leaving the page shrinks
 * them back so the animation replays on return.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Startup {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionPage {
        public SelectionPage() {
            InitializeComponent();
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            btnReg.Scale = 0;
            btnLog.Scale = 0;
            btnReg.ScaleTo(1, 500, Easing.CubicIn);
            // The 250 ms delay staggers the login button's 500 ms grow behind the register
            // button's.
            await Task.Delay(250).ContinueWith(_ => btnLog.ScaleTo(1, 500, Easing.CubicIn));
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            btnReg.Scale = 0;
            btnLog.Scale = 0;
        }

        private void LoginButton_OnClicked(object sender, System.EventArgs e) {
            Navigation.PushAsync(new LoginPage());
        }

        private void RegisterButton_OnClicked(object sender, System.EventArgs e) {
            Navigation.PushAsync(new RegisterPage());
        }
    }
}
