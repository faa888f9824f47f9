using System;
using Xamarin.Forms;

namespace EvsaTra.Common.LazyView
{
    /// <summary>
    /// Holds a <typeparamref name="TView" /> that is only created the first time the view becomes active.
    /// </summary>
    public class LazyContentView<TView> : ContentView, IActiveAware where TView : View, new()
    {
        private bool isActive;

        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive == value)
                    return;

                isActive = value;
                if (isActive && Content == null)
                    Content = new TView();

                OnPropertyChanged();
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler IsActiveChanged;
    }
}
