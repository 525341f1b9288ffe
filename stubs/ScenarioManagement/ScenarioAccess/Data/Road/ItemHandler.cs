// Stand-in for the host's road data model: a collection whose items are inserted and removed by key
// and kept ordered by key (the layer lists of maps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ItemHandler<TKey, TItem> : IItemHandler<TKey, TItem>, IEnumerable<TItem>, INotifyCollectionChanged
    {
        private readonly ObservableCollection<TItem> items = new ObservableCollection<TItem>();

        protected ItemHandler()
        {
            items.CollectionChanged += (sender, e) => CollectionChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// The key an item is stored under.
        /// </summary>
        protected abstract TKey KeyOf(TItem item);

        /// <summary>
        /// Order of the keys; items are kept in this order.
        /// </summary>
        protected virtual int CompareKeys(TKey first, TKey second)
        {
            return Comparer<TKey>.Default.Compare(first, second);
        }

        /// <summary>
        /// Whether the item is the one stored under the key.
        /// </summary>
        protected virtual bool IsKeyOf(TItem item, TKey key)
        {
            return EqualityComparer<TKey>.Default.Equals(KeyOf(item), key);
        }

        /// <summary>
        /// Called by Insert before the item is placed, so that a handler can give the item its key.
        /// </summary>
        protected virtual void Prepare(TKey key, TItem item)
        {
        }

        /// <summary>
        /// Inserts the item after every item whose key is not greater than its own; raises
        /// CollectionChanged (Add) with the index. A key the handler already holds is refused with
        /// ArgumentException, and nothing changes.
        /// </summary>
        public void Insert(TKey key, TItem item)
        {
            if (items.Any(held => IsKeyOf(held, key)))
            {
                throw new ArgumentException("An item is already stored under this key.", nameof(key));
            }
            Prepare(key, item);
            TKey itemKey = KeyOf(item);
            int index = 0;
            while (index < items.Count && CompareKeys(KeyOf(items[index]), itemKey) <= 0)
            {
                index++;
            }
            items.Insert(index, item);
        }

        /// <summary>
        /// Removes the item stored under the key and returns it; null (default) when there is none.
        /// </summary>
        public TItem Remove(TKey key)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (IsKeyOf(items[i], key))
                {
                    TItem item = items[i];
                    items.RemoveAt(i);
                    return item;
                }
            }
            return default(TItem);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
