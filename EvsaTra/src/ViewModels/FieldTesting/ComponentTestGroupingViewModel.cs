/*
 * Groups component test view models under one component type and tracks which one is selected,
 * raising a change notification when the selection changes. The constructor copies the given items
 * into an observable collection and preselects the last one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class ComponentTestGroupingViewModel : INotifyPropertyChanged
    {
        public ComponentTypeDto ComponentType { get; }

        public ObservableCollection<ComponentTestViewModel> Items { get; }

        private ComponentTestViewModel selectedItem;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ComponentTestViewModel SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                // Assigning an equal value returns early, so repeating the same selection raises
                // no notification.
                if (Equals(this.selectedItem, value))
                    return;
                this.selectedItem = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedItem)));
            }
        }

        public ComponentTestGroupingViewModel([NotNull] ComponentTypeDto componentType, [NotNull] IEnumerable<ComponentTestViewModel> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            this.ComponentType = componentType ?? throw new ArgumentNullException(nameof(componentType));
            this.Items = new ObservableCollection<ComponentTestViewModel>(items);
            // An empty sequence leaves the selection null. Setting through the property raises
            // PropertyChanged, but no handler can be attached yet during construction.
            this.SelectedItem = this.Items.LastOrDefault();
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            this.PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
