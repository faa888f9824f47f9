/*
 * Drives a slide-down equipment selection panel from view model messages and keeps the sport
 * toolbar icon in step with the current sport. The constructor subscribes to three messages:
 * toggle and hide run the animated show or hide, and the update message rebuilds the icon. Showing
 * sizes the panel, starts it above its place, slides it down in 250 ms and then asks the selection
 * view model to refresh equipments.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using EvsaTra.Core;
using static EvsaTra.Models.SportConfig;
using EvsaTra.ViewModels.Cockpit;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Cockpit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CockpitPage : MvvmContentPage<CockpitViewModel>
    {
        public const string HideEquipmentSelectionMessage = "HideEquipmentSelectionMessage";
        public const string ToggleEquipmentSelectionMessage = "ToggleEquipmentSelection";
        public const string UpdateToolbarItemsMessage = "UpdateToolbarItemsMessage";

        public CockpitPage()
        {
            InitializeComponent();

            MessagingCenter.Instance.Subscribe<CockpitViewModel>(this, ToggleEquipmentSelectionMessage,
                async (s) => await ToggleSlideMenu());

            MessagingCenter.Instance.Subscribe<CockpitViewModel>(this, HideEquipmentSelectionMessage,
                async (s) => await HideMenuAction());

            MessagingCenter.Instance.Subscribe<CockpitViewModel, SportTypesEnum>(this, UpdateToolbarItemsMessage,
                 (s, sportType) => UpdateToolbarItem(sportType));

            // The view model may not be set yet during construction, so the icon falls back to the
            // other sport type.
            UpdateToolbarItem(ViewModel?.CurrentEquipment?.SportType ?? SportTypesEnum.other);
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        private void UpdateToolbarItem(SportTypesEnum sportType)
        {
            // The icon's glyph and font family both come from the sport config entry for the given
            // type.
            ChangeSport.IconImageSource = new FontImageSource()
            {
                Size = 30,
                Color = Color.Accent,
                Glyph = SportConfigItem.GetIconForSportType(sportType).Value.ToString(),
                FontFamily = SportConfigItem.GetIconForSportType(sportType).FontFamily,
            };
        }

        private async Task ToggleSlideMenu()
        {
            // The panel's visibility is the toggle state; only the show and hide actions change
            // it.
            if (this.SlideDownMenuView.IsVisible)
            {
                await HideMenuAction();
            }
            else
            {
                await ShowMenuAction();
            }
        }

        private async Task ShowMenuAction()
        {
            CalculateSlideMenuHeight();

            // Offsetting by the negative height puts the panel fully above its resting place, so
            // translating to zero slides it into view.
            this.SlideDownMenuView.TranslationY = -this.SlideDownMenuView.Height;
            this.SlideDownMenuView.IsVisible = true;
            this.SlideDownMenuView.IsActive = true;
            await this.SlideDownMenuView.TranslateTo(0, 0, 250).ContinueWith(x =>
            {
                // The continuation may not run on the UI thread, so the refresh message is sent on
                // the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessagingCenter.Instance.Send(this, EquipmentSportTypeSelectionViewModel.RefreshEquipments);
                });
            });
        }

        private async Task HideMenuAction()
        {
            await this.SlideDownMenuView.TranslateTo(0, -this.SlideDownMenuView.Height, 250);
            // Visibility is cleared only after the slide-up finishes, so the panel stays visible
            // while it animates out.
            this.SlideDownMenuView.IsVisible = false;
            this.SlideDownMenuView.IsActive = false;
        }

        private void CalculateSlideMenuHeight()
        {
            // Height stays at or below zero until the page is laid out, and the previous request
            // is kept then; a 600 high page requests 600, a 200 high page requests 250.
            if (Application.Current.MainPage.Height > 0)
            {
                this.SlideDownMenuView.HeightRequest = System.Math.Max(Application.Current.MainPage.Height, 250);
            }
        }
    }
}
