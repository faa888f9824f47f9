/*
 * Tabbed-page version of the typed ViewModel pattern. The view model is resolved from
 * DependencyConfig and kept equal to BindingContext in both directions. Unlike MvvmContentPage,
 * the view model's appearing is awaited before the base appearing logic runs, and the change
 * callback assigns BindingContext without comparing.
 */
using ZiP.App.Xamarin.Views;
using EvsaTra.Config;
using EvsaTra.ViewModels.Base;
using System;
using System.Threading;
using Xamarin.Forms;

namespace EvsaTra.Views
{
    /// <inheritdoc />
    public class MvvmTabbedPage<TViewModel> : TabbedPage, IViewFor<TViewModel>
        where TViewModel : EvsaTraViewModelBase
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel), typeof(MvvmTabbedPage<TViewModel>), default(TViewModel), BindingMode.TwoWay, propertyChanged: OnViewModelChanged);

        protected MvvmTabbedPage()
        {
            ViewModel = DependencyConfig.Instance.GetInstance<TViewModel>();
        }

        /// <inheritdoc />
        public TViewModel ViewModel
        {
            get => (TViewModel)GetValue(ViewModelProperty);

            set
            {
                if (Equals(ViewModel, value)) return;

                SetValue(ViewModelProperty, value);

                OnPropertyChanged(nameof(ViewModel));
            }
        }

        /// <summary>
        /// Because the method is async void, base.OnAppearing runs only after the view model's work
        /// completes, possibly after the caller has returned.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (ViewModel != null)
            {
                await ViewModel.OnAppearingAsync(CancellationToken.None);
            }

            base.OnAppearing();
        }

        protected override async void OnDisappearing()
        {
            if (ViewModel != null)
            {
                await ViewModel.OnDisappearingAsync(CancellationToken.None);
            }

            base.OnDisappearing();
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Setting ViewModel fires the callback, which sets BindingContext and leads back here;
            // the setter's Equals check stops that second pass.
            ViewModel = BindingContext as TViewModel;
        }

        private static void OnViewModelChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // Assigns unconditionally; re-entry is stopped by the Equals check in the ViewModel
            // setter.
            bindableObject.BindingContext = newValue;
        }
    }
}
