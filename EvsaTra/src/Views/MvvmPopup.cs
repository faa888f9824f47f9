/*
 * Base popup whose view model comes from DependencyConfig or from the caller. Lifecycle follows
 * the ViewModel property: on each change, the old view model's disappearing and the new one's
 * appearing are awaited, then BindingContext is updated. With the parameterless constructor,
 * dismissal clears ViewModel, which ends the view model's lifecycle.
 */
using ZiP.App.Xamarin.Views;
using System;
using System.Threading;
using EvsaTra.Config;
using EvsaTra.ViewModels.Base;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace EvsaTra.Views
{
    /// <inheritdoc />
    public class MvvmPopup<TViewModel, TResult> : Popup<TResult>, IViewFor<TViewModel>
        where TViewModel : EvsaTraViewModelBase
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel), typeof(MvvmPopup<TViewModel, TResult>), default(TViewModel), BindingMode.TwoWay, propertyChanged: OnViewModelChanged);

        protected MvvmPopup()
        {
            ViewModel = DependencyConfig.Instance.GetInstance<TViewModel>();

            Dismissed += MvvmPopup_Dismissed;
        }

        /// <summary>
        /// No Dismissed handler is attached here, so dismissing the popup leaves this view model
        /// assigned.
        /// </summary>
        protected MvvmPopup(TViewModel vm)
        {
            ViewModel = vm;
        }

        private void MvvmPopup_Dismissed(object sender, PopupDismissedEventArgs e)
        {
            // Setting default fires the change callback, which runs the old view model's
            // OnDisappearingAsync and sets BindingContext to null.
            ViewModel = default;
        }

        /// <inheritdoc />
        public TViewModel ViewModel
        {
            get => (TViewModel) GetValue(ViewModelProperty);

            set
            {
                if (Equals(ViewModel, value)) return;

                SetValue(ViewModelProperty, value);

                OnPropertyChanged(nameof(ViewModel));
            }
        }

        private static async void OnViewModelChanged(
            BindableObject bindableObject, object oldValue, object newValue)
        {
            if (oldValue is TViewModel oldVM) await oldVM.OnDisappearingAsync(CancellationToken.None);

            if (newValue is TViewModel newVM) await newVM.OnAppearingAsync(CancellationToken.None);

            bindableObject.BindingContext = newValue;
        }
    }
}
