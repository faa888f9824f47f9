/*
 * Shows a web view for one activity chosen by a Shell "activityId" query value. The constructor
 * takes the view model from the app's "Locator" resource and hides the tab bar. Each new value is
 * unescaped and split on semicolons, and only a three-part result loads the activity and sets the
 * title.
 */
using System;
using EvsaTra.Services;
using EvsaTra.ViewModels.WebViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.WebViews
{
  [QueryProperty("ActivityId", "activityId")]
  public class ActivityWebViewPage : BaseWebViewPage
  {
    private string _activityId;

    public ActivityWebViewPage()
    {
      BindingContext = ((ViewModelLocator)Application.Current.Resources["Locator"]).ActivitiesWeb;
      Shell.SetTabBarIsVisible(this, false);
    }

    public ActivitiesWebViewModel ViewModel => (ActivitiesWebViewModel)BindingContext;

    public string ActivityId
    {
      get
      {
        return _activityId;
      }
      set
      {
        // Ordinal comparison prevents a reload when Shell assigns the same value again.
        if (string.Equals(_activityId, value, StringComparison.Ordinal))
          return;
        
        _activityId = value;
        OnActivityIdChanged();
        OnPropertyChanged();
      }
    }

    public void OnActivityIdChanged()
    {
      if (ActivityId != null)
      {
        // Example: "x;y;Run+Day" gives parts "x", "y" and "Run+Day", and UrlDecode turns the last
        // into the title "Run Day"; any other part count is ignored.
        var parts = Uri.UnescapeDataString(ActivityId).Split(new[] { ';' });
        var viewModel = (BindingContext as ActivitiesWebViewModel);
        if (viewModel != null && parts.Length == 3)
        {
          viewModel.LoadActivity(parts[0], parts[1]);
          viewModel.Title = System.Web.HttpUtility.UrlDecode(parts[2]);
        }
      }
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
    }
  }
}
