using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EvsaTra.ViewModels.Recordings;
using EvsaTra.Models;

namespace EvsaTra.Views.Recordings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordingsListPage : MvvmContentPage<RecordingsViewModel>
    {
        public RecordingsListPage()
        {
            InitializeComponent();
        }
    }
}
