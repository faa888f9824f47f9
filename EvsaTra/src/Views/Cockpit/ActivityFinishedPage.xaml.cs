/*
 * Shows a finished activity whose id arrives as the "activityId" navigation query value, and loads
 * that activity into the view model whenever the id changes; it also snaps a slider to whole
 * values.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Map;
using EvsaTra.Resources;
using EvsaTra.Styles;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.Views.Shared;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Cockpit
{
[XamlCompilation(XamlCompilationOptions.Compile)]
[QueryProperty("ActivityId", "activityId")]
public partial class ActivityFinishedPage : MvvmContentPage<ActivityFinishedViewModel> {
	
	string _activityId;
	public string ActivityId {
		get => _activityId;
		set
		{
			// The ordinal comparison skips setting the same id again, so Init runs only when the
			// id actually changes.
			if (string.Equals(_activityId, value, StringComparison.Ordinal))
				return;

			_activityId = value;
			OnActivityIdChanged();
			OnPropertyChanged(nameof(ActivityId));
		}
	}
	
	public ActivityFinishedPage()
	{
		InitializeComponent ();
	}

	private void Slider_OnValueChanged(object sender, ValueChangedEventArgs e)
	{
		// Rounds to whole steps, so the slider moves in discrete steps.
		Slider.Value = Math.Round(e.NewValue);
	}

	/// <summary>
	/// Because this is async void, the setter returns before Init completes.
	/// </summary>
	public async void OnActivityIdChanged()
	{
		await ViewModel.Init(ActivityId);
	}
}
}
