/*
 * Keeps a list of automation wrappers in step with a map handler and offers name or index lookup,
 * enumeration and removal over that list. The constructor stores the handler, creates the empty
 * list, subscribes the abstract change handler and then calls the abstract InitMapCollection, so a
 * derived class fills the list first and then keeps it current from handler notifications. Count
 * and enumeration cover wrappers only, not every map in the handler. DisableElement flags every
 * wrapper invalid but leaves them in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.Data;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(false)]
    public abstract class BaseSurfacesAutomation : ValidElement
    {
        /// <summary>
        /// Counts wrappers, not handler entries: maps that a derived class chooses not to wrap are
        /// not included.
        /// </summary>
        public int Count
        {
            get { return m_BaseMapAutomationList.Count; }
        }

        protected BaseMapHandler Maps
        {
            get { return m_Maps; }
        }

        protected List<BaseMapAutomation> BaseMapAutomationList
        {
            get { return m_BaseMapAutomationList; }
        }

        private BaseMapHandler m_Maps;
        private List<BaseMapAutomation> m_BaseMapAutomationList;

        protected abstract void m_Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e);
        protected abstract void InitMapCollection();

        public BaseSurfacesAutomation(BaseMapHandler BaseMapHandler)
        {
            if (BaseMapHandler == null)
                throw new ArgumentNullException("BaseMapHandler");

            m_Maps = BaseMapHandler;
            // The list must exist before InitMapCollection runs, because the derived override adds
            // to it through BaseMapAutomationList.
            m_BaseMapAutomationList = new List<BaseMapAutomation>();
            // Subscribed before the initial fill, so the derived handler is already attached when
            // InitMapCollection walks the handler.
            m_Maps.CollectionChanged += new NotifyCollectionChangedEventHandler(m_Maps_CollectionChanged);

            // This virtual call runs the derived override before the derived constructor body, so
            // the override can rely only on base state and field initializers.
            InitMapCollection();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Hands out the list's own enumerator, so a change to the wrapper list during
            // enumeration makes the next MoveNext throw InvalidOperationException.
            return m_BaseMapAutomationList.GetEnumerator();
        }

        public object Item(object Variable)
        {
            // A string is matched against wrapper names in list order, and the first match wins if
            // names repeat.
            if (Variable is string)
            {
                string NewName = (string)Variable;

                foreach (BaseMapAutomation baseMapAut in m_BaseMapAutomationList)
                {
                    if (baseMapAut.Name == NewName)
                        return baseMapAut;
                }
            }
            else if (Variable is int)
            {
                int Index = (int)Variable;

                // With three wrappers, Item(2) returns the last one and Item(3) or Item(-1)
                // throws.
                if (Index >= 0 && Index < m_BaseMapAutomationList.Count)
                    return m_BaseMapAutomationList[Index];
            }

            // Reached for a name with no match, an index out of range, or an argument of any other
            // type, including null.
            throw new ArgumentOutOfRangeException();
        }

        public bool Remove(object Surface)
        {
            if (Surface is BaseMapAutomation)
            {
                BaseMapAutomation mapAut = (BaseMapAutomation)Surface;

                // An invalidated wrapper is refused before the handler is touched.
                if (!mapAut.IsValid)
                    return false;

                // The key is built from the wrapped map's start point and runtime type. The
                // wrapper list is not changed here; it changes only through the CollectionChanged
                // handler, if the handler raises a notification.
                BaseMap Map = ((ItemHandler<MapPoint, BaseMap>)m_Maps).Remove(new MapPoint(mapAut.MapToWrap.StartPoint, mapAut.MapToWrap.GetType()));

                // A null result from the handler counts as nothing removed.
                if (Map == null)
                    return false;

                return true;
            }

            return false;
        }

        protected override void DisableElement()
        {
            foreach (BaseMapAutomation baseMapAut in m_BaseMapAutomationList)
            {
                baseMapAut.IsValid = false;
            }
        }
    }
}
