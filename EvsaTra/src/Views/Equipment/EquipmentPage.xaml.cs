/*
 * Code-behind for a compiled-XAML page, typed to EquipmentListViewModel through the generic
 * MvvmContentPage base.
 */
using EvsaTra.Core;
using EvsaTra.Resources;
using EvsaTra.ViewModels.Equipment;
using EvsaTra.Views.Recordings;
using Serilog;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZiP.App.Xamarin;

namespace EvsaTra.Views.Equipment {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EquipmentPage : MvvmContentPage<EquipmentListViewModel> {
        #region Constructor

        public EquipmentPage() {
            // Builds the controls declared in XAML; any code touching named elements must come
            // after this call.
            InitializeComponent();
        }

        #endregion
    }
}
