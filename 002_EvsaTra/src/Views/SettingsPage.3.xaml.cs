using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EvsaTra.ViewModels.Settings;

namespace EvsaTra.Views
{
	public partial class SettingsPage : MvvmContentPage<SettingsViewModel>
	{
		private void __InitComponentRuntime()
		{
			Extensions.LoadFromXaml(this, typeof(SettingsPage));
			TableView = NameScopeExtensions.FindByName<TableView>(this, "TableView");
			DeveloperSection = NameScopeExtensions.FindByName<TableSection>(this, "DeveloperSection");
			TrackerConfig = NameScopeExtensions.FindByName<TableSection>(this, "TrackerConfig");
			FieldTestSection = NameScopeExtensions.FindByName<TableSection>(this, "FieldTestSection");
		}
	}
}
