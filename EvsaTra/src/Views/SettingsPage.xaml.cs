/*
 * Builds the settings table in code and keeps references to the developer, tracker and
 * field-testing sections. OnAppearing removes those sections from the table while the view model's
 * IsDeveloper or IsFieldTester flag is false. Nothing here adds a removed section back.
 */
using EvsaTra.ViewModels.Settings;
using Xamarin.Forms.Xaml;
using System;
using EvsaTra.Common;
using EvsaTra.Common.Controls;
using Xamarin.Forms;
using EvsaTra.Resources;

namespace EvsaTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage  : MvvmContentPage<SettingsViewModel>
	{
		private TableView TableView;
		private TableSection DeveloperSection;
		private TableSection TrackerConfig;
		private TableSection FieldTestSection;

		/// <summary>
		/// Constructor 
		/// </summary>
		public SettingsPage()
		{
			InitializeComponent();
		}
		/// <summary>
        /// Refreshes View
        /// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			//Needs to be executed in this context again, otherwise screen not updated.
			if( !ViewModel.IsDeveloper )
			{
				// The Contains checks keep repeated appearances from failing once a section is
				// already gone.
				if( TableView.Root.Contains( DeveloperSection ) )
				{
					TableView.Root.Remove( DeveloperSection );
				}
				if( TableView.Root.Contains( TrackerConfig ) )
				{
					TableView.Root.Remove( TrackerConfig );
				}
			}
			if( !ViewModel.IsFieldTester )
			{
				if( TableView.Root.Contains( FieldTestSection ) )
				{
					TableView.Root.Remove( FieldTestSection );
				}
			}
		}

		private void InitializeComponent()
		{
			Title = AppResources.Settings;
			BackgroundColor = Resource<Color>("Background");

			var tableView = new Xamarin.Forms.TableView();

			var generalSection = new TableSection { Title = AppResources.Settings };

			var autoUnpauseCell = new ZipSwitchCell
			{
				TextColor = Resource<Color>("TextColor"),
				Text = AppResources.Settings_AutoUnpause
			};
			autoUnpauseCell.SetBinding(SwitchCell.OnProperty, "AutoUnpause", BindingMode.TwoWay);
			generalSection.Add(autoUnpauseCell);

			var automaticSyncCell = new ZipSwitchCell
			{
				TextColor = Resource<Color>("TextColor"),
				Text = AppResources.SettingsUseAutomaticSync
			};
			automaticSyncCell.SetBinding(SwitchCell.OnProperty, "UseAutomaticSync", BindingMode.TwoWay);
			generalSection.Add(automaticSyncCell);

			var metricUnitsCell = new ZipSwitchCell
			{
				TextColor = Resource<Color>("TextColor"),
				Text = AppResources.SettingsUseMetricalUnits
			};
			metricUnitsCell.SetBinding(SwitchCell.OnProperty, "UseMetricalUnits");
			generalSection.Add(metricUnitsCell);

			tableView.Root.Add(generalSection);

			var mapSection = new TableSection { Title = "Map" };

			var cacheSizeCell = new TextCell
			{
				Text = "Map Cache Size in MB",
				TextColor = Resource<Color>("TextColor"),
				DetailColor = Resource<Color>("TextDisabled")
			};
			cacheSizeCell.SetBinding(TextCell.DetailProperty, "CacheSize");
			mapSection.Add(cacheSizeCell);

			var clearCacheButton = new Button
			{
				Text = "Clear Cache",
				Style = Resource<Style>("ButtonTransparentBackground")
			};
			clearCacheButton.SetBinding(Button.CommandProperty, "ClearMapCache");
			mapSection.Add(new ViewCell { View = clearCacheButton });

			tableView.Root.Add(mapSection);

			var developerSection = new TableSection { Title = "Developer" };

			var rawActivityCell = new ZipSwitchCell
			{
				TextColor = Resource<Color>("TextColor"),
				Text = "GPS Rohdaten speicheren"
			};
			rawActivityCell.SetBinding(SwitchCell.OnProperty, "SaveRawActivityDebug", BindingMode.TwoWay);
			developerSection.Add(rawActivityCell);

			tableView.Root.Add(developerSection);

			var trackerSection = new TableSection { Title = "Tracker Settings" };

			var minimumDistanceCell = new TextCell
			{
				Text = "Minimum Distance between GPS coordinates",
				TextColor = Resource<Color>("TextColor"),
				DetailColor = Resource<Color>("TextDisabled")
			};
			minimumDistanceCell.SetBinding(TextCell.DetailProperty, "MinimumDistance");
			trackerSection.Add(minimumDistanceCell);

			var minimumDistanceSlider = new Slider { Maximum = 10d, Minimum = 2d };
			minimumDistanceSlider.SetBinding(Slider.ValueProperty, "MinimumDistance");
			trackerSection.Add(new ViewCell { View = minimumDistanceSlider });

			var altitudeThresholdCell = new TextCell
			{
				Text = "Altitude Change Threshold (lower value = higher sensitivity => more asc/desc meter)",
				TextColor = Resource<Color>("TextColor"),
				DetailColor = Resource<Color>("TextDisabled")
			};
			altitudeThresholdCell.SetBinding(TextCell.DetailProperty, "AltitudeChangeThreshold");
			trackerSection.Add(altitudeThresholdCell);

			var altitudeThresholdSlider = new Slider { Maximum = 7d, Minimum = 1d };
			altitudeThresholdSlider.SetBinding(Slider.ValueProperty, "AltitudeChangeThreshold");
			trackerSection.Add(new ViewCell { View = altitudeThresholdSlider });

			var altitudeSmoothingCell = new TextCell
			{
				Text = "Altitude Smoothing (higher value = smoother elevation)",
				TextColor = Resource<Color>("TextColor"),
				DetailColor = Resource<Color>("TextDisabled")
			};
			altitudeSmoothingCell.SetBinding(TextCell.DetailProperty, "AltitudeMovingAverageLength");
			trackerSection.Add(altitudeSmoothingCell);

			var altitudeSmoothingSlider = new Slider { Maximum = 20d, Minimum = 2d };
			altitudeSmoothingSlider.SetBinding(Slider.ValueProperty, "AltitudeMovingAverageLength");
			trackerSection.Add(new ViewCell { View = altitudeSmoothingSlider });

			var restoreDefaultsButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = "Restore Defaults",
				TextColor = Resource<Color>("TextColor"),
				ImageSource = CreateIcon("FontGlyph", "\uE030", "AccentBlue")
			};
			restoreDefaultsButton.SetBinding(Button.CommandProperty, "RestoreTrackingDefaults");
			trackerSection.Add(new ViewCell { View = restoreDefaultsButton });

			tableView.Root.Add(trackerSection);

			var fieldTestSection = new TableSection { Title = "Field Testing" };
			tableView.Root.Add(fieldTestSection);

			var miscellaneousSection = new TableSection { Title = AppResources.SettingsMiscellaneous };

			var energyOptionsButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.SettingsOpenEnergySaving,
				TextColor = Resource<Color>("TextColor"),
				ImageSource = CreateIcon("FontMaterial", "\uE1A3", "AccentBlue")
			};
			energyOptionsButton.SetBinding(Button.CommandProperty, "OpenEnergyOptions");
			miscellaneousSection.Add(new ViewCell { View = energyOptionsButton });

			var feedbackButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.FeedBack,
				ImageSource = CreateIcon("FontAwesome", "\uF003", "AccentBlue")
			};
			feedbackButton.SetBinding(Button.CommandProperty, "OpenFeedBackCommand");
			miscellaneousSection.Add(new ViewCell { View = feedbackButton });

			var logoutButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.Logout,
				ImageSource = CreateIcon("FontAwesome", "\uF08B", "AccentOrange")
			};
			logoutButton.SetBinding(Button.CommandProperty, "LogoutCommand");
			miscellaneousSection.Add(new ViewCell { View = logoutButton });

			tableView.Root.Add(miscellaneousSection);

			var aboutSection = new TableSection { Title = "About" };

			var privacyPolicyButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.SharedPrivacyPolicy,
				TextColor = Resource<Color>("TextColor")
			};
			privacyPolicyButton.SetBinding(Button.CommandProperty, "OpenPrivacyPolicyCommand");
			aboutSection.Add(new ViewCell { View = privacyPolicyButton });

			var termsOfServiceButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.SharedTermsOfService,
				TextColor = Resource<Color>("TextColor")
			};
			termsOfServiceButton.SetBinding(Button.CommandProperty, "OpenTermsOfServiceCommand");
			aboutSection.Add(new ViewCell { View = termsOfServiceButton });

			var imprintButton = new Button
			{
				Style = Resource<Style>("ButtonTransparentBackground"),
				Text = AppResources.SharedImprint,
				TextColor = Resource<Color>("TextColor")
			};
			imprintButton.SetBinding(Button.CommandProperty, "OpenImprintCommand");
			aboutSection.Add(new ViewCell { View = imprintButton });

			var logPathCell = new TextCell
			{
				Text = "Log Path",
				DetailColor = Resource<Color>("TextDisabled"),
				TextColor = Resource<Color>("TextColor")
			};
			logPathCell.SetBinding(TextCell.DetailProperty, "LogPath");
			aboutSection.Add(logPathCell);

			var versionCell = new TextCell
			{
				Text = "App-Version",
				DetailColor = Resource<Color>("TextDisabled"),
				TextColor = Resource<Color>("TextColor")
			};
			versionCell.SetBinding(TextCell.DetailProperty, "Version");
			aboutSection.Add(versionCell);

			tableView.Root.Add(aboutSection);

			var grid = new Grid();
			grid.Children.Add(tableView);

			TableView = tableView;
			DeveloperSection = developerSection;
			TrackerConfig = trackerSection;
			FieldTestSection = fieldTestSection;

			Content = grid;
		}

		/// <summary>
		/// IconSizeMedium must be stored as a double for the cast in Resource to succeed.
		/// </summary>
		private static FontImageSource CreateIcon(string fontKey, string glyph, string colorKey)
		{
			return new FontImageSource
			{
				FontFamily = Resource<string>(fontKey),
				Glyph = glyph,
				Size = Resource<double>("IconSizeMedium"),
				Color = Resource<Color>(colorKey)
			};
		}

		/// <summary>
		/// Reads only application-level resources and casts directly, so a missing key or a value
		/// of another type fails here instead of yielding a default.
		/// </summary>
		private static T Resource<T>(string key)
		{
			return (T)Application.Current.Resources[key];
		}

		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SettingsPage));
			TableView = NameScopeExtensions.FindByName<TableView>(this, "TableView");
			DeveloperSection = NameScopeExtensions.FindByName<TableSection>(this, "DeveloperSection");
			TrackerConfig = NameScopeExtensions.FindByName<TableSection>(this, "TrackerConfig");
			FieldTestSection = NameScopeExtensions.FindByName<TableSection>(this, "FieldTestSection");
		}
	}
}
