/*
 * Adds a bindable visibility flag to a toolbar item, which shows or hides the item by inserting it
 * into or removing it from its parent page's ToolbarItems collection. Property changes are posted
 * to the main thread before the collection is touched. Attaching the item to a parent reapplies
 * the current value. Insertion keeps the collection ordered by Priority.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace EvsaTra.Views.Shared
{
    public class ToolBarItemEx : ToolbarItem
    {
        /// <summary>
        /// Defaults to true, so the item is shown unless it is set or bound otherwise.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(ToolBarItemEx), true, BindingMode.OneWay, propertyChanged: OnIsVisibleChanged);

        public ToolBarItemEx()
        {

        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set
            {
                if (IsVisible == value)
                {
                    return;
                }
                SetValue(IsVisibleProperty, value);
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        private static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is ToolBarItemEx item)
            {
                // The collection change is queued on the main thread, so it runs after the setter
                // returns rather than inside it.
                Device.BeginInvokeOnMainThread(() => { item.SetVisibility(oldvalue, newvalue); });
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Before this point, Parent may be null or not a Page, so the current value is applied
            // again once the item is attached.
            SetVisibility(false, IsVisible);
        }

        private void SetVisibility(object oldvalue, object newvalue)
        {
            if (Parent != null)
            {
                if (Parent is Page page)
                {
                    var items = page.ToolbarItems;
                    // The Contains checks keep the item from being added twice or removed when it
                    // is absent.
                    if ((bool)newvalue && !items.Contains(this))
                    {
                        // The item goes before the first item with a higher Priority, or at the
                        // end if there is none. For example, with existing priorities 0 and 2 and
                        // this item at 1, it is inserted at index 1.
                        var target = items.FirstOrDefault(i => i.Priority > Priority);
                        var index = target != null ? items.IndexOf(target) : items.Count;
                        items.Insert(index, this);
                    }
                    else if (!(bool)newvalue && items.Contains(this))
                    {
                        items.Remove(this);
                    }
                }
            }
        }
    }
}
