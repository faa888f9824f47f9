/*
 * Builds one input control for a single component attribute and swaps it in whenever the bound
 * AttributeEditorViewModel changes. The bindable property's change callback calls
 * AttributeChanged, which picks a factory by the attribute's type. Each factory binds its
 * control's value property two-way to the path "AttributeValue.Value", with this view as the
 * binding context, so edits flow back into the view model's Value. A missing attribute, an Invalid
 * type or an unhandled type gets a red "Invalid Attribute" label instead.
 */
using System;
using System.IO;
using System.Linq;
using ZiP.App.Xamarin;
using ZiP.App.Xamarin.Services;
using ZiP.App.Xamarin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;
using EvsaTra.ViewModels.FieldTesting;
using EvsaTra.Api;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using dotMorten.Xamarin.Forms;

namespace EvsaTra.Views.FieldTesting
{
    public class ComponentAttributeEditor : ContentView
    {
        /// <summary>
        /// Until AttributeValue is set, the view shows an empty stack layout, which
        /// AttributeChanged later replaces.
        /// </summary>
        public ComponentAttributeEditor()
        {
            // Initialize UI in the constructor
            this.Content = new StackLayout();
        }

        /// <summary>
        /// The callback also runs when the new value is null, and AttributeChanged then shows the
        /// invalid label. The "as" cast makes the callback ignore bindables of other types.
        /// </summary>
        public static BindableProperty AttributeValueProperty = BindableProperty.Create(nameof(AttributeValue), typeof(AttributeEditorViewModel), typeof(ComponentAttributeEditor), null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
        {
            (bindable as ComponentAttributeEditor)?.AttributeChanged(newValue as AttributeEditorViewModel);
        });
        public AttributeEditorViewModel AttributeValue
        {
            get { return (AttributeEditorViewModel)GetValue(AttributeValueProperty); }
            set
            {
                // Assigning an equal view model returns early, so SetValue is skipped.
                if (Equals(AttributeValue, value))
                {
                    return;
                }
                SetValue(AttributeValueProperty, value);
                OnPropertyChanged(nameof(AttributeValue));
            }
        }

        /// <summary>
        /// The whole Content is rebuilt on each change rather than updated, so any state held only
        /// in the old control is dropped.
        /// </summary>
        private void AttributeChanged(AttributeEditorViewModel newValue)
        {
            if (newValue?.Attribute != null)
            {
                ComponentAttributeDto attribute = newValue.Attribute;
                // This path is resolved against this view, because every factory sets the
                // control's BindingContext to this. For an Integer attribute, for example,
                // Entry.Text ends up bound to AttributeValue.Value.
                var path = $"{nameof(AttributeValue)}.Value";
                Trace.WriteLine("Create Editor for "+attribute.Name+" with type "+attribute.Type.ToString());
                // Both the explicit Invalid case and the default arm produce the label, so new
                // enum members fall back to it until they get a factory.
                this.Content = attribute.Type switch
                {
                    ComponentAttributeType.Integer => CreateNumericEntry(path),
                    ComponentAttributeType.Type_Float => CreateNumericFloatEntry(path),
                    ComponentAttributeType.Rating => CreateRatingSlider(path),
                    ComponentAttributeType.FreeText => CreateFreeTextEntry(path),
                    ComponentAttributeType.Options => CreateOptionsEntry(attribute, path),
                    ComponentAttributeType.Boolean => CreateCheckBox(path),
                    ComponentAttributeType.Date => CreateDatePicker(path),
                    ComponentAttributeType.ItemPicker => CreateItemPicker(attribute, path),
                    ComponentAttributeType.RichText => CreateRichEditor(path),
                    ComponentAttributeType.Invalid => CreateInvalidEntry(),
                    _ => CreateInvalidEntry(),
                };
            }
            else
            {
                this.Content = CreateInvalidEntry();
            }

            // Assigned after the swap so that the new content has this view as its context,
            // including the label, which no factory configures.
            this.Content.BindingContext = this;
        }

        private static Label CreateInvalidEntry()
        {
            var label = new Label() { Text = "Invalid Attribute" };
            label.TextColor = Color.Red;
            return label;
        }

        private Editor CreateRichEditor(string path)
        {
            var editor = new Editor();
            editor.BindingContext = this;

            // Rich text is edited as plain text in a multi-line Editor bound to Value.
            editor.SetBinding(Editor.TextProperty, path, BindingMode.TwoWay);
            return editor;
        }

        private Picker CreateItemPicker(ComponentAttributeDto attribute, string path)
        {
            var picker = new Picker() { FontSize = 14 };
            // When PossibleValues is null, the picker is left with no items.
            if (attribute.PossibleValues != null)
            { 
                foreach (var possibleValue in attribute.PossibleValues)
                { 
                    // Items hold the string forms of the possible values, so SelectedItem, and
                    // with it Value, is a string.
                    picker.Items.Add(possibleValue.ToString());
                }
            }
            picker.BindingContext = this;
            picker.SetBinding(Picker.SelectedItemProperty, path, BindingMode.TwoWay);

            return picker;
        }

        private DatePicker CreateDatePicker(string path)
        {
            DatePicker datePicker = new DatePicker()
            {
                BindingContext = this
            };

            datePicker.SetBinding(DatePicker.DateProperty, path, BindingMode.TwoWay);
            return datePicker;
        }

        private CheckBox CreateCheckBox(string path)
        {
            var checkBox = new CheckBox()
            {
                BindingContext = this
            };

            checkBox.SetBinding(Xamarin.Forms.CheckBox.IsCheckedProperty, path , BindingMode.TwoWay);
            return checkBox;
        }

        private AutoSuggestBox CreateOptionsEntry(ComponentAttributeDto attribute, string path)
        {
            var possibleValues = new List<string>();
            if (attribute.PossibleValues != null)
            {
                // This list is captured by the TextChanged handler and serves as the full
                // suggestion set that filtering starts from.
                possibleValues.AddRange(attribute.PossibleValues.Select(value => value.ToString()));
            }

            var entry = new AutoSuggestBox() { ItemsSource = possibleValues };
            entry.TextColor = Color.White;
            entry.TextChanged += (sender, args) =>
            {
                var suggestBox = (AutoSuggestBox)sender;
                // Programmatic changes include the binding writing Value into Text.
                if (args.Reason == AutoSuggestionBoxTextChangeReason.ProgrammaticChange)
                {
                    // Workaround: Set ItemsSource to empty list to not display suggestions after the text is set programmatically
                    suggestBox.ItemsSource = Array.Empty<string>();
                }
                else
                {
                    var text = suggestBox.Text;

                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        // Filtering is a case-insensitive prefix match. With the options "Red",
                        // "Green" and "Grey", typing "gr" suggests "Green" and "Grey".
                        var result = possibleValues.Where(s => s.StartsWith(text, StringComparison.InvariantCultureIgnoreCase)).ToList();
                        suggestBox.ItemsSource = result;
                    }
                    else
                    {
                        // Blank or whitespace text restores the full option list.
                        suggestBox.ItemsSource = possibleValues;
                    }
                }
            };

            entry.BindingContext = this;
            entry.SetBinding(AutoSuggestBox.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }

        private Entry CreateFreeTextEntry(string path)
        {
            var entry = new Entry();
            entry.BindingContext = this;

            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }

        private RatingSlider CreateRatingSlider(string path)
        {
            // The rating is shown as five items, and the selected position is written to Value.
            var slider = new RatingSlider() { NumberOfItems = 5, BindingContext = this };
            slider.SetBinding(RatingSlider.SelectedPositionProperty, path, BindingMode.TwoWay);
            return slider;
        }

        private Entry CreateNumericFloatEntry(string path)
        {
            Entry entry = new Entry();
            entry.Keyboard = Keyboard.Numeric;
            entry.BindingContext = this;
            // This setup is identical to CreateNumericEntry, so float and integer attributes
            // differ only in which switch arm selects the factory.
            entry.Behaviors.Add(new NumericValidationBehavior());
            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }

        private Entry CreateNumericEntry(string path)
        {
            Entry entry = new Entry();
            entry.Keyboard = Keyboard.Numeric;
            entry.BindingContext = this;
            // Besides the numeric keyboard, NumericValidationBehavior is attached to the entry,
            // and its text is bound to Value like the other entries.
            entry.Behaviors.Add(new NumericValidationBehavior());
            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }
    }

}
