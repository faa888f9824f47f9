/*
 * Wraps one input view and shows the first validation error reported for the property that view is
 * bound to. When the content is set, the property path is read from the binding of an Entry,
 * Picker or DatePicker. When the binding context changes, the control subscribes to the context's
 * ErrorsChanged event if the context implements INotifyDataErrorInfo. Each notification whose
 * property name matches the captured path or the Path property updates ErrorLabel.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using EvsaTra.Core.Annotations;

namespace EvsaTra.Views
{
    [ContentProperty("MyContent")]
    [XamlCompilation(XamlCompilationOptions.Compile), Preserve(AllMembers = true)]
    public partial class ValidateControl
    {
        /// <summary>
        /// Path read from the content's binding; it is kept apart from the Path property, and a
        /// match on either one counts.
        /// </summary>
        string path;
        /// <summary>
        /// Context currently subscribed to, kept so the handler can be detached when the context
        /// changes.
        /// </summary>
        INotifyDataErrorInfo errorSource;

        public static readonly BindableProperty MyContentProperty = BindableProperty.Create("MyContent", typeof(View),
            typeof(ValidateControl), null, BindingMode.OneWay, null, (bindable, oldValue, newValue) => (bindable as ValidateControl)?.ContentPropertyChanged(oldValue, newValue));

        public static readonly BindableProperty PathProperty = BindableProperty.Create("Path", typeof(string),
           typeof(ValidateControl), null, BindingMode.OneWay, null, null);

        public ValidateControl()
        {
            InitializeComponent();
        }

        public string Path
        {
            get => (string)GetValue(PathProperty);
            set
            {
                // Setting an equal string does nothing, so no PropertyChanged is raised.
                if (string.Equals(Path, value, StringComparison.Ordinal))
                    return;

                SetValue(PathProperty, value);
                OnPropertyChanged(nameof(Path));
            }
        }

        public View MyContent
        {
            get => (View)GetValue(MyContentProperty);
            set
            {
                if (Equals(MyContent, value))
                    return;

                SetValue(MyContentProperty, value);
                OnPropertyChanged(nameof(MyContent));
            }
        }

        /// <summary>
        /// The path is captured only at the moment content is assigned, so a binding added to the
        /// view afterwards is not seen; other view types leave path unchanged.
        /// </summary>
        void ContentPropertyChanged(object oldvalue, object newvalue)
        {
            if (newvalue is Entry entry)
            {
                var bind = entry.GetBinding(Entry.TextProperty);
                if (bind != null)
                    path = bind.Path;
            }
            else if (newvalue is Picker picker)
            {
                var bind = picker.GetBinding(Picker.SelectedIndexProperty);
                if (bind != null)
                    path = bind.Path;
                // When both bindings exist, the SelectedItem path replaces the SelectedIndex one.
                bind = picker.GetBinding(Picker.SelectedItemProperty);
                if(bind != null)
                    path = bind.Path;
            }
            else if(newvalue is DatePicker datePicker)
            {
                var bind = datePicker.GetBinding(DatePicker.DateProperty);
                if(bind != null)
                    path = bind.Path;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The previous context no longer updates this control.
            if (errorSource != null)
                errorSource.ErrorsChanged -= ErrorsChanged;
            errorSource = BindingContext as INotifyDataErrorInfo;
            if (!(BindingContext is INotifyDataErrorInfo notifyDataErrorInfo))
                return;

            notifyDataErrorInfo.ErrorsChanged += ErrorsChanged;
        }

        void ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // For example, with an Entry bound to "Name" and Path unset, an error change for
            // "Name" updates the label while one for "Age" is ignored.
            if (e.PropertyName == path || e.PropertyName == Path)
            {
                // A null or empty error sequence, or HasErrors being false, falls to the branch
                // that hides and clears the label.
                if (BindingContext is INotifyDataErrorInfo notifyDataErrorInfo && notifyDataErrorInfo.HasErrors
                    && notifyDataErrorInfo.GetErrors(e.PropertyName)?.Cast<object>().Any() == true)
                {
                    foreach (var error in notifyDataErrorInfo.GetErrors(e.PropertyName))
                    {
                        ErrorLabel.IsVisible = true;
                        ErrorLabel.Text = error.ToString();
                        //set than only the first error and break
                        break;
                    }
                }
                else
                {
                    ErrorLabel.IsVisible = false;
                    ErrorLabel.Text = "";
                }
            }
        }
    }
}
