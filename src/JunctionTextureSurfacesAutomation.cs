/*
 * Keeps a COM-visible list of texture map wrappers for a junction in step with the underlying map
 * handler. InitMapCollection fills BaseMapAutomationList from the maps the handler already holds.
 * Maps_CollectionChanged then adds, invalidates or drops wrappers as the handler reports changes.
 * Add creates a new texture map and its wrapper while detached from those notifications, so the
 * new map is not wrapped twice. Only maps of type MapTypes.Texture_ ever receive wrappers. The
 * IMATextureSurfaces members re-dispatch to the STA thread, reject calls on an invalid object and
 * forward to ITextureSurfacesInternal.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents a JunctionTextureSurfacesAutomation
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMATextureSurfaces))]
    public class JunctionTextureSurfacesAutomation : JunctionBaseSurfacesAutomation, ITextureSurfacesInternal, IMATextureSurfaces
    {
        #region Fields
        /// <summary>
        /// The instance of the class <see cref="torneTec.Common.Automation.STAInvoker"/>
        /// to execute COM Interface messages in a thread safe manner.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="JunctionTextureSurfacesAutomation"/> class.
        /// </summary>
        /// <param name="handler">The enapsulated map handler.</param>
        public JunctionTextureSurfacesAutomation(MapHandler<JunctionMapPoint> handler) : base(handler)
        {
        }
        #endregion

        #region override
        /// <summary>
        /// Initializes a new MapAutomation 
        /// and inserts it into the internal collection.
        /// </summary>
        protected override void InitMapCollection()
        {
            // The encapsulated object must be this item handler, or the cast throws
            // InvalidCastException. Maps of any type other than Texture_ match no case and get no
            // wrapper. An empty handler leaves the list empty.
            foreach (Map<JunctionMapPoint> map in (ItemHandler<JunctionMapPoint, Map<JunctionMapPoint>>)this.EncapsulatedObject)
            {
                switch (map.Type)
                {
                    case MapTypes.Texture_:
                        // We can create a TextureMapAutomation object here, because we know it is a texture map.
                        this.BaseMapAutomationList.Add(new JunctionTextureMapAutomation((TextureMap<JunctionMapPoint>)map));
                        break;
                }
            }
        }
        /// <summary>
        /// Event handler for CollectionChanged event of the encapsulated object.
        /// Handles all related CollectionChangedAction's.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event arguments.</param>
        protected override void Maps_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove, Replace and Reset are handled. Any other action, such as Move,
            // leaves the wrapper list as it is.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // One event can carry several new maps, and each is checked separately; only
                    // the texture maps among them receive wrappers.
                    foreach (Map<JunctionMapPoint> map in e.NewItems)
                    {
                        switch (map.Type)
                        {
                            case MapTypes.Texture_:
                                // Only create a TextureMapAutomation here, because we know it is a texture map.
                                this.BaseMapAutomationList.Add(new JunctionTextureMapAutomation((TextureMap<JunctionMapPoint>)map));
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Map<JunctionMapPoint> map in e.OldItems)
                    {
                        // A wrapper is matched to a removed map by start point (CompareTo returns
                        // 0) and map type, not by reference. If two wrappers share both, only the
                        // first one is dropped for each removed map. If none matches, the list is
                        // left unchanged.
                        foreach (BaseMapAutomation<JunctionMapPoint> mapAutomation in this.BaseMapAutomationList)
                        {
                            if (mapAutomation.EncapsulatedObject.StartPoint.CompareTo((IJunctionMapPoint)map.StartPoint) == 0 &&
                            mapAutomation.EncapsulatedObject.Type == map.Type)
                            {
                                // The break right after Remove stops the loop at once, so
                                // enumeration never continues over the list it has just changed.
                                this.BaseMapAutomationList.Remove(mapAutomation);
                                // A client still holding this wrapper now gets a COMException on
                                // its next call instead of touching a map that has left the
                                // junction.
                                mapAutomation.IsValid = false;
                                break;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    {
                        // Only the first entry of NewItems and the first entry of OldItems are
                        // read for a replacement.
                        Map<JunctionMapPoint> newMap = (Map<JunctionMapPoint>)e.NewItems[0];
                        Map<JunctionMapPoint> oldMap = (Map<JunctionMapPoint>)e.OldItems[0];

                        foreach (BaseMapAutomation<JunctionMapPoint> mapAutomation in this.BaseMapAutomationList)
                        {
                            // The old wrapper is found with the same start-point-and-type match
                            // used for removal, then removed and invalidated before any new
                            // wrapper is created.
                            if (mapAutomation.EncapsulatedObject.StartPoint.CompareTo((IJunctionMapPoint)oldMap.StartPoint) == 0 &&
                                mapAutomation.EncapsulatedObject.Type == oldMap.Type)
                            {
                                this.BaseMapAutomationList.Remove(mapAutomation);
                                mapAutomation.IsValid = false;
                                break;
                            }
                        }

                        // If the replacement is not a texture map, the old wrapper has still been
                        // invalidated, but nothing is added in its place.
                        switch (newMap.Type)
                        {
                            case MapTypes.Texture_:
                                // Only create a TextureMapAutomation here, because we know it is a texture map.
                                this.BaseMapAutomationList.Add(new JunctionTextureMapAutomation((TextureMap<JunctionMapPoint>)newMap));
                                break;  
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared, so clients keeping
                    // references fail cleanly instead of acting on maps that are gone.
                    foreach (BaseMapAutomation<JunctionMapPoint> mapAutomation in this.BaseMapAutomationList)
                    {
                        mapAutomation.IsValid = false;
                    }
                    this.BaseMapAutomationList.Clear();
                    break;
            }
        }
       
        #endregion
        #region ITextureSurfacesInternal
        /// <summary>
        /// Creates a new element in the surface list.
        /// </summary>
        /// <returns>
        /// A <see cref="JunctionTextureMapAutomation"/> that is a new added element.
        /// </returns>
        public object Add()
        {
            // The new map gets the default texture-map name from the data library's resources.
            // Clients can rename it later through the wrapper's Name property.
            Map<JunctionMapPoint> surface = new TextureMap<JunctionMapPoint>();
            ((NamedElement)surface).Name = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties.Resources.MapTypesTextureMap;

            // The wrapper is built before the map is inserted. It is the same object that is
            // stored in the list and returned to the caller.
            BaseMapAutomation<JunctionMapPoint> surfaceAutomation = new JunctionTextureMapAutomation((TextureMap<JunctionMapPoint>)surface);

            // The start position is created from the texture map's type and is the position at
            // which the handler inserts the new map.
            JunctionMapPoint startPosition = new JunctionMapPoint(typeof(TextureMap<JunctionMapPoint>));

            if (surface != null && surfaceAutomation != null)
            {
                ((ItemHandler<JunctionMapPoint, Map<JunctionMapPoint>>)this.EncapsulatedObject).CollectionChanged -= this.Maps_CollectionChanged;
                // The handler's CollectionChanged is detached during Insert, so
                // Maps_CollectionChanged does not also add a second wrapper for this map. The
                // finally block reattaches the handler even when Insert throws. In that case the
                // exception propagates, and the wrapper is never added to the list.
                try
                {
                    ((ItemHandler<JunctionMapPoint, Map<JunctionMapPoint>>)this.EncapsulatedObject).Insert(startPosition, surface);
                }
                finally
                {
                    ((ItemHandler<JunctionMapPoint, Map<JunctionMapPoint>>)this.EncapsulatedObject).CollectionChanged += this.Maps_CollectionChanged;
                }
                // The wrapper is added by hand because the notification was suppressed. From now
                // on, Remove, Replace and Reset events can find and invalidate it like any other
                // wrapper.
                this.BaseMapAutomationList.Add(surfaceAutomation);
                return surfaceAutomation;
            }
            return null;
        }
        #endregion

        #region IMATextureSurfaces

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        int IMATextureSurfaces.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The count comes from the internal list behind ITextureSurfacesInternal, so
                    // it includes only texture map wrappers.
                    return m_STAInvoker.Call<int>(() => ((IMATextureSurfaces)this).Count);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((ITextureSurfacesInternal)this).Count;
                }
            }
        }

        /// <summary>
        /// Appends new Texture map.
        /// </summary>
        /// <returns>A new Texture map.</returns>
        object IMATextureSurfaces.Add()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Adding through COM goes through the thread and validity checks before reaching
                // the internal Add above, which inserts the map and returns its wrapper.
                return m_STAInvoker.Call<object>(() => ((IMATextureSurfaces)this).Add());
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((ITextureSurfacesInternal)this).Add();
            }
        }

        /// <summary>
        /// Enumerator.
        /// </summary>
        /// <returns><c>IEnumerator</c>.</returns>
        System.Collections.IEnumerator IMATextureSurfaces.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The enumerator is created on the STA thread and returned to the caller.
                return m_STAInvoker.Call<System.Collections.IEnumerator>(() => ((IMATextureSurfaces)this).GetEnumerator());
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((ITextureSurfacesInternal)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Gets the element indicated by its name or index.
        /// </summary>
        /// <param name="Variable">An element name (<c>string</c>) or an index (<c>int</c>).</param>
        /// <returns>Requested element.</returns>
        object IMATextureSurfaces.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The name-or-index argument is passed through unchanged. How a string or an int
                // is resolved is left to the internal Item.
                return m_STAInvoker.Call<object, object>(v => ((IMATextureSurfaces)this).Item(v), Variable);
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((ITextureSurfacesInternal)this).Item(Variable);
            }
        }

        /// <summary>
        /// Removes the given element.
        /// </summary>
        /// <param name="Surface">The Texture map to delete.</param>
        /// <returns><c>true</c>, if element was removed.</returns>
        bool IMATextureSurfaces.Remove(object Surface)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The surface object goes to the internal Remove, and its boolean result is
                // returned to the client without change.
                return m_STAInvoker.Call<bool, object>(s => ((IMATextureSurfaces)this).Remove(s), Surface);
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((ITextureSurfacesInternal)this).Remove(Surface);
            }
        }
        #endregion
    }
}
