/*
 * Gives a page and a content view a typed ViewModel. Each resolves its view model from
 * DependencyConfig on construction and mirrors it into BindingContext through the bindable
 * property's change callback. The page forwards its own appearing and disappearing to the view
 * model. The view instead runs the old view model's disappearing and the new one's appearing
 * whenever the view model is swapped.
 */
using ZiP.App.Xamarin.Views;
using EvsaTra.Config;
using EvsaTra.ViewModels.Base;
using System;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views
{
    /// <inheritdoc />
    public class MvvmContentPage<TViewModel> : ContentPage, IViewFor<TViewModel>
        where TViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// The change callback copies each new value into BindingContext.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel), typeof(MvvmContentPage<TViewModel>), default(TViewModel), BindingMode.TwoWay, propertyChanged: OnViewModelChanged);

        protected MvvmContentPage()
        {
            // This assignment goes through the setter, so BindingContext is set and the subclass
            // hook runs during construction.
            ViewModel = DependencyConfig.Instance.GetInstance<TViewModel>();
        }

        /// <inheritdoc />
        public TViewModel ViewModel
        {
            get => (TViewModel)GetValue(ViewModelProperty);

            // Old and new values are captured around SetValue. The Equals check ends the loop in
            // which the callback sets BindingContext and OnBindingContextChanged assigns the same
            // instance back.
            private set
            {
                if (Equals(ViewModel, value)) return;

                var oldValue = ViewModel;

                SetValue(ViewModelProperty, value);

                var newValue = ViewModel;

                OnViewModelChanged(oldValue, newValue);

                OnPropertyChanged(nameof(ViewModel));
            }
        }

        /// <summary>
        /// The base appearing logic runs first; the view model's work then continues
        /// asynchronously.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (ViewModel != null)
            {
                await ViewModel.OnAppearingAsync(CancellationToken.None);
            }
        }

        /// <summary>
        /// base.OnDisappearing runs only after the view model's disappearing work completes.
        /// </summary>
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

            // A BindingContext of another type yields null here. Unless ViewModel was already
            // null, the callback then writes that null back into BindingContext.
            ViewModel = BindingContext as TViewModel;
        }

        private static void OnViewModelChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // The subclass hook is told by the ViewModel setter, not here.
            // Assigns only on change, to avoid re-entering OnBindingContextChanged.
            if (bindableObject.BindingContext != newValue) bindableObject.BindingContext = newValue;
        }

        protected virtual void OnViewModelChanged(TViewModel oldViewModel, TViewModel newViewModel)
        {
        }
    }

    /// <inheritdoc />
    public class MvvmContentView<TViewModel> : ContentView, IViewFor<TViewModel>
    where TViewModel : EvsaTraViewModelBase
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel), typeof(TViewModel), typeof(MvvmContentView<TViewModel>), default(TViewModel), BindingMode.TwoWay, propertyChanged: OnViewModelChanged);

        protected MvvmContentView()
        {
            // This setter is public. There is no OnBindingContextChanged override, so setting
            // BindingContext directly does not update ViewModel.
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
        /// BindingContext changes only after the old view model's disappearing and the new one's
        /// appearing have both been awaited, so bindings see the new view model after its setup.
        /// </summary>
        private static async void OnViewModelChanged(BindableObject bindableObject, object oldValue, object newValue)
        {  

            if (oldValue is TViewModel oldVM)
            {
                await oldVM.OnDisappearingAsync(CancellationToken.None);
            }

            if (newValue is TViewModel newVM)
            {
                await newVM.OnAppearingAsync(CancellationToken.None);
            }

            bindableObject.BindingContext = newValue;
        }
    }
}
