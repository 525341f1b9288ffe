// Stand-in for the host's road data model: a read-only view whose change event is public.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public class ReadOnlyObservableCollectionWithPublicEvents<T> : ReadOnlyObservableCollection<T>
    {
        public ReadOnlyObservableCollectionWithPublicEvents(ObservableCollection<T> list)
            : base(list)
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChangedEvent
        {
            add { CollectionChanged += value; }
            remove { CollectionChanged -= value; }
        }

        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { base.CollectionChanged += value; }
            remove { base.CollectionChanged -= value; }
        }
    }
}
