using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base for surface automation classes
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseSurfacesAutomation<T> : ValidElement where T : MapPoint, new()
    {
        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="handler"></param>
        protected BaseSurfacesAutomation(MapHandler<T> handler)
        {
            // The parameter name passed to the exception differs from the actual parameter name,
            // so callers see "RoadMapHandler" in the message.
            if (handler == null)
            {
                throw new ArgumentNullException("RoadMapHandler");
            }

            this.EncapsulatedObject = handler;

            // Subscribing before InitMapCollection means a change raised during initialisation
            // already reaches the derived handler, which must cope with a partly filled list.
            this.EncapsulatedObject.CollectionChanged += new NotifyCollectionChangedEventHandler(this.Maps_CollectionChanged);

            // The list must exist before InitMapCollection runs, because derived classes fill it
            // there.
            this.BaseMapAutomationList = new List<BaseMapAutomation<T>>();
            this.InitMapCollection();
        }

        #endregion

        #region methods

        /// <summary>
        /// create the map representation
        /// </summary>
        protected abstract void InitMapCollection();

        /// <summary>
        /// reaction on changes in the element list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected abstract void Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

        #endregion

        #region properties

        /// <summary>
        /// group for all friction maps the road
        /// </summary>
        protected List<BaseMapAutomation<T>> BaseMapAutomationList { get; }

        /// <summary>
        /// number of the base maps of type T
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only wrappers in the internal list, so it matches the handler only while
                // derived code keeps both in step.
                return this.BaseMapAutomationList.Count;
            }
        }

        /// <summary>
        /// the handler that encapsulate the surface collection
        /// </summary>
        protected MapHandler<T> EncapsulatedObject { get; private set; }
        #endregion

        #region ci overrides

        /// <summary>
        /// disables the element se the object can be collected by the GC.
        /// Needed by EXcel Interface.
        /// </summary>
        protected override void DisableElement()
        {
            // Wrappers handed out to scripts are invalidated first, so a script still holding one
            // cannot reach the handler after it is released.
            foreach (BaseMapAutomation<T> obj in this.BaseMapAutomationList)
            {
                obj.IsValid = false;
            }

            // Without unsubscribing, the handler would keep this wrapper alive through its event
            // and go on calling into a disabled object.
            this.EncapsulatedObject.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.Maps_CollectionChanged);

            this.EncapsulatedObject = null;
        }

        #endregion

        #region ICustomFrictionMapCollection implementation

        /// <summary>
        /// remove a item from the collection
        /// </summary>
        /// <param name = "surface">item to remove</param>
        /// <returns>true when ok else false</returns>
        public abstract bool Remove(object surface);

        /// <summary>
        /// The enumerator to this collection
        /// </summary>
        /// <returns>the enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // The wrapper hands out the automation objects from the internal list, not the
            // underlying map points.
            return new Common.Types.Automation.GenericEnumeratorWrapper(this.BaseMapAutomationList.GetEnumerator());
        }

        /// <summary>
        /// Indexer
        /// </summary>
        /// <param name="variable">key: string for named value, double or int for index</param>
        /// <returns>element in position </returns>
        public object Item(object variable)
        {
            /* is index a string */
            if (variable is string)
            {
                /* cast to string */
                string name = (string)variable;

                /* loop through the internal collection */
                foreach (BaseMapAutomation<T> layer in this.BaseMapAutomationList)
                {
                    /* compare the name */
                    if (layer.Name == name)
                    {
                        /* fit: return layer */
                        return layer;
                    }
                }
            }

            /* is index a double */
            if (variable is double)
            {
                /* normalize to int */
                int i = (int)(double)variable;

                /* is i in our range */
                if ((0 <= i) && (i < this.BaseMapAutomationList.Count))
                {
                    /* return layer */
                    return this.BaseMapAutomationList[i];
                }
            }

            /* is index an int */
            if (variable is int)
            {
                /* normalize to int */
                int i = (int)variable;

                /* is i in our range */
                if ((0 <= i) && (i < this.BaseMapAutomationList.Count))
                {
                    /* return layer */
                    return this.BaseMapAutomationList[i];
                }
            }

            /* any other type is used -> look out of range */
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
}
