using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZiP.App.Mvvm.Utils.ObservableCollection
{
    /// <summary>
    ///     An observable group of items under a key, e.g. for a grouped list view.
    /// </summary>
    public class Grouping<TKey, TItem> : ObservableCollection<TItem>
    {
        public Grouping(TKey key, IEnumerable<TItem> items)
            : base(items)
        {
            Key = key;
        }

        public TKey Key { get; }
    }
}
