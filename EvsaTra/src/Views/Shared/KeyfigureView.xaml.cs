/*
 * Shows one key figure as a name label and a value label. Setting the type looks up the matching
 * Keyfigure, keeps its converter and shows its name. Each change notification for KeyfigureValue
 * then rewrites the value label as the converter's text plus the figure's display unit. The
 * constructor runs the type handler once by hand, since the default type never arrives through the
 * changed callback.
 */
using System;
using System.Globalization;
using EvsaTra.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Shared
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeyfigureView : ContentView
    {
	    public static readonly BindableProperty KeyfigureTypeProperty = BindableProperty.Create(
		    nameof(KeyfigureType), typeof(KeyfigureType?), typeof(KeyfigureView), EvsaTra.Core.KeyfigureType.KCal, BindingMode.OneWay, null, (bindable, oldValue, newValue) => (bindable as KeyfigureView)?.KeyfigureTypeChanged(oldValue as KeyfigureType?, newValue as KeyfigureType?));
	    public static readonly BindableProperty KeyfigureValueProperty = BindableProperty.Create(
		    nameof(KeyfigureValue), typeof(object), typeof(KeyfigureView), null, BindingMode.OneWay);
	    public static readonly BindableProperty IsUnderlyingSourceActiveProperty = BindableProperty.Create(
		    nameof(IsUnderlyingSourceActive), typeof(bool), typeof(KeyfigureView), true, BindingMode.OneWay);
	    private Keyfigure keyfigure;
	    private Func<object, CultureInfo, string> converter;

	    public KeyfigureView()
		{
			this.InitializeComponent();
			this.ContentGrid.BindingContext = this;
			// Passing null as the old value keeps the handler's equality check from skipping the
			// default type.
			this.KeyfigureTypeChanged(null, this.KeyfigureType);
			this.OnPropertyChanged(nameof(this.KeyfigureValue));
		}

		private Func<object, CultureInfo, string> Converter
		{
			get => this.converter;
			set
			{
				// Delegate equality compares target and method, so assigning the same converter
				// again raises nothing.
				if (Equals(this.Converter, value))
				{
					return;
				}

				this.converter = value;
				this.OnPropertyChanged(nameof(this.Converter));
			}
		}

        public KeyfigureType? KeyfigureType
        {
			get => (KeyfigureType?)this.GetValue(KeyfigureTypeProperty);
			set
			{
				if (this.KeyfigureType == value) { return; }
				this.SetValue(KeyfigureTypeProperty, value);
				this.OnPropertyChanged(nameof(this.KeyfigureType));
			}
        }

        public object KeyfigureValue
        {
	        get => this.GetValue(KeyfigureValueProperty);
	        set
	        {
		        if (Equals(this.KeyfigureValue, value)) { return; }
		        this.SetValue(KeyfigureValueProperty, value);
		        this.OnPropertyChanged(nameof(this.KeyfigureValue));
	        }
        }

        public bool IsUnderlyingSourceActive
        {
	        get => (bool) this.GetValue(IsUnderlyingSourceActiveProperty);
	        set
	        {
		        if (this.IsUnderlyingSourceActive == value) { return; }
		        this.SetValue(IsUnderlyingSourceActiveProperty, value);
		        this.OnPropertyChanged(nameof(this.IsUnderlyingSourceActive));
	        }
        }

		private void KeyfigureTypeChanged(KeyfigureType? oldValue, KeyfigureType? newValue)
		{
			// A null type leaves the previous figure, converter and labels in place.
			if (!newValue.HasValue) { return; }
			if (newValue == oldValue) { return; }

			this.keyfigure = Keyfigures.GetKeyfigureByType(newValue.Value);
			// An unknown type also keeps the previous converter and name.
			if (this.keyfigure == null) { return; }
			this.Converter = this.keyfigure.ValueConverter;

			this.nameLabel.Text       =  this.keyfigure.Name;
			// Re-renders the current value with the new converter and unit.
			this.OnPropertyChanged(nameof(this.KeyfigureValue));
		}

		protected sealed override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);
			// SetValue raises this override too, so bound value changes reach the label. Nothing
			// is drawn until a keyfigure is found.
			if (propertyName != nameof(this.KeyfigureValue) || this.Converter == null || this.keyfigure == null)
			{
				return;
			}

			// For example, converter text "12.5" and unit "g" display as "12.5 g".
			this.valueLabel.Text = this.Converter(this.KeyfigureValue, CultureInfo.CurrentUICulture) + " " + this.keyfigure.UnitForDisplay;
		}
	}
}
