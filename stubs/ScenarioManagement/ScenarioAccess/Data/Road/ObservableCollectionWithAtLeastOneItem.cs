// Stand-in for the host's road data model: a collection that never loses its last item.
using System;
using System.Collections.ObjectModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public class ObservableCollectionWithAtLeastOneItem<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Returns false, and keeps the item, where it is the last one or not in the collection.
        /// </summary>
        public new bool Remove(T item)
        {
            return Count > 1 && base.Remove(item);
        }

        protected override void RemoveItem(int index)
        {
            if (Count <= 1)
            {
                throw new InvalidOperationException("The collection keeps at least one item.");
            }
            base.RemoveItem(index);
        }
    }
}
