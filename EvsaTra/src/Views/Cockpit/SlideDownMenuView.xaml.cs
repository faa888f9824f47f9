/*
 * Slide-down menu view whose active state and active-change event are forwarded to its
 * LazyContentView child, so activating the menu toggles that lazy content.
 */
using System;
using EvsaTra.Common.LazyView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Cockpit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideDownMenuView : ContentView, IActiveAware
    {
        public SlideDownMenuView()
        {
            InitializeComponent();
            // InitializeComponent must run first, because this subscription goes through the
            // forwarding event below and lands on LazyContentView.
            IsActiveChanged += SlideDownMenuView_IsActiveChanged;
        }

        void SlideDownMenuView_IsActiveChanged(object sender, EventArgs e)
        {
            
        }

        public bool IsActive
        {
            get => LazyContentView.IsActive;
            set
            {
                // An unchanged value returns early, so no redundant change notification for
                // IsActive is raised.
                if (IsActive == value)
                    return;
                LazyContentView.IsActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Handlers are attached to LazyContentView itself, so they fire when that child changes
        /// state.
        /// </summary>
        public event EventHandler IsActiveChanged
        {
            add => LazyContentView.IsActiveChanged += value;
            remove => LazyContentView.IsActiveChanged -= value;
        }
    }
}
