/*
 * Exposes a junction's height-based surface maps to COM automation clients. Each COM-facing member
 * first checks whether the call must go through the STAInvoker and, if so, calls itself through
 * it. Otherwise it checks IsValid inside an AutomationFlag scope, then either delegates to the
 * same-named member of the internal interface or throws a COMException. The wrapped map handler
 * and BaseMapAutomationList are kept in step: InitMapCollection wraps the height maps already
 * present, Maps_CollectionChanged mirrors later additions, removals, replacements and resets, and
 * Add inserts a new height map while unsubscribed from that event so its wrapper is listed only
 * once.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

    /// <summary>
    /// Represents the surfaces configurations(profile based) at a junction of a road network.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAAdditionalHeightProfileSurfaces))]
    public class JunctionAdditionalHeightProfileSurfacesAutomation : JunctionBaseSurfacesAutomation, IMAAdditionalHeightProfileSurfaces, IAdditionalHeightProfileSurfacesInternal
    {         
        #region ~ CTOR ~

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handler">maps handler</param>
        public JunctionAdditionalHeightProfileSurfacesAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.MapHandler<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint> handler) : base(handler)
        {
        }

        #endregion

        #region ~ IMAAdditionalHeightProfileSurfaces implementation ~

        /// <summary>
        /// One invoker per instance; when InvokeRequired is true, each member below hands a
        /// delegate to itself to Call and returns whatever Call returns.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region ~ Properties ~

        int IMAAdditionalHeightProfileSurfaces.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda reads this same explicit property again, so the invoked call runs
                    // the flagged branch below instead of the validity check being done on the
                    // caller's thread.
                    STAInvoker.STACallWrapper<int> wrapper = new STAInvoker.STACallWrapper<int>(() => ((IMAAdditionalHeightProfileSurfaces)this).Count);
                    return m_STAInvoker.Call<int>(wrapper);
                }

                // The using block disposes the AutomationFlag whether the member returns a value
                // or throws.
                using (AutomationFlag switchToggle = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The cast is needed because this property is an explicit interface
                        // implementation; it selects the internal interface's Count.
                        return ((IAdditionalHeightProfileSurfacesInternal)this).Count;
                    }
                    // When IsValid is false, COM clients get a COMException instead of data.
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region ~ Methods ~

        object IMAAdditionalHeightProfileSurfaces.Add(HeightBasedSurfaceTypes type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The explicit Add is passed as a method group, and Call forwards type to it
                // unchanged.
                STAInvoker.STACallWrapper<object, HeightBasedSurfaceTypes> wrapper = new STAInvoker.STACallWrapper<object, HeightBasedSurfaceTypes>(((IMAAdditionalHeightProfileSurfaces)this).Add);
                return m_STAInvoker.Call<object, HeightBasedSurfaceTypes>(wrapper, type);
            }

            using (AutomationFlag switchToggle = new AutomationFlag(true))
            {
                if (IsValid)
                {
                   // The internal Add creates the surface; with the public Add below, any type
                   // other than CustomHeightSurface ends in ArgumentOutOfRangeException.
                   return ((IAdditionalHeightProfileSurfacesInternal)this).Add(type);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        IEnumerator IMAAdditionalHeightProfileSurfaces.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same pattern as Count: the invoked delegate is this explicit GetEnumerator.
                STAInvoker.STACallWrapper<IEnumerator> wrapper = new STAInvoker.STACallWrapper<IEnumerator>(((IMAAdditionalHeightProfileSurfaces)this).GetEnumerator);
                return m_STAInvoker.Call<IEnumerator>(wrapper);
            }

            using (AutomationFlag switchToggle = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IAdditionalHeightProfileSurfacesInternal)this).GetEnumerator();
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Variable is passed through untouched; how it selects a surface is up to the internal
        /// Item.
        /// </summary>
        object IMAAdditionalHeightProfileSurfaces.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, object> wrapper = new STAInvoker.STACallWrapper<object, object>(((IMAAdditionalHeightProfileSurfaces)this).Item);
                return m_STAInvoker.Call<object, object>(wrapper, Variable);
            }

            using (AutomationFlag switchToggle = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IAdditionalHeightProfileSurfacesInternal)this).Item(Variable);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The return value comes straight from the internal Remove.
        /// </summary>
        bool IMAAdditionalHeightProfileSurfaces.Remove(object Surface)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> wrapper = new STAInvoker.STACallWrapper<bool, object>(((IMAAdditionalHeightProfileSurfaces)this).Remove);
                return m_STAInvoker.Call<bool, object>(wrapper, Surface);
            }

            using (AutomationFlag switchToggle = new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IAdditionalHeightProfileSurfacesInternal)this).Remove(Surface);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        #endregion
        #endregion

        #region ~ Protected Methods ~
        /// <summary>
        /// Initializes the maps' collection.
        /// </summary>
        protected override void InitMapCollection()
        {
            // Only HeightMap entries get a wrapper; maps of any other type are skipped, so the
            // list can hold fewer entries than the handler.
            foreach (var map in EncapsulatedObject)
            {
                switch (map.Type)
                {
                    case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.HeightMap:
                        // The direct cast requires a HeightMap-typed map to be a HeightMap of
                        // JunctionMapPoint.
                        BaseMapAutomationList.Add(new JunctionCustomHeightMapAutomation((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)map));
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Handles the added maps
        /// </summary>
        /// <param name="e">The event arguments containing the new map</param>
        protected override void Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps BaseMapAutomationList aligned with the handler after the handler changes; Move
            // and any other action are ignored.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Each new item goes through the same type filter as InitMapCollection, so
                    // only height maps gain a wrapper.
                    foreach (var map in e.NewItems)
                    {
                        switch (((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)map).Type)
                        {
                            case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.HeightMap:
                                BaseMapAutomationList.Add(new JunctionCustomHeightMapAutomation(map as torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>));
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A removed map is matched to its wrapper by StartPoint (CompareTo equal to
                    // zero) and Type, not by reference.
                    foreach (var item in e.OldItems)
                    {
                        foreach (var map in BaseMapAutomationList)
                        {
                            // Example: removing a height map whose StartPoint compares equal to a
                            // listed height map's StartPoint drops that first matching wrapper
                            // only.
                            if (map.EncapsulatedObject.StartPoint.CompareTo(((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)item).StartPoint) == 0 && map.EncapsulatedObject.Type == ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)item).Type)
                            {
                                // The break right after Remove stops enumerating the list that was
                                // just changed and leaves any later match in place.
                                BaseMapAutomationList.Remove(map);
                                // The detached wrapper is marked invalid because its map is no
                                // longer in the handler.
                                map.IsValid = false;
                                break;
                            }
                        }
                    }
                    break;
                // Only the first element of NewItems and OldItems is used, so a replace of several
                // maps at once updates just one wrapper.
                case NotifyCollectionChangedAction.Replace:
                    var addedItem = (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)e.NewItems[0];
                    var removedItem = (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)e.OldItems[0];

                    foreach (var map in BaseMapAutomationList)
                    {
                        // Same StartPoint and Type matching as the Remove case; if nothing
                        // matches, no wrapper is dropped but the new one is still added.
                        if (map.EncapsulatedObject.StartPoint.CompareTo(removedItem.StartPoint) == 0 && map.EncapsulatedObject.Type == removedItem.Type)
                        {
                            BaseMapAutomationList.Remove(map);
                            map.IsValid = false;
                            break;
                        }
                    }

                    // The replacement gets a wrapper only if it is a height map, so replacing a
                    // height map with another type shrinks the list by one.
                    switch (addedItem.Type)
                    {
                        case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.HeightMap:
                            BaseMapAutomationList.Add(new JunctionCustomHeightMapAutomation(addedItem as torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>));
                            break;
                        default:
                            break;
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared, so references held
                    // by clients stop being usable.
                    foreach (var map in BaseMapAutomationList)
                    {
                        map.IsValid = false;
                    }

                    BaseMapAutomationList.Clear();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region IAdditionalMapConfig

        /// <summary>
        /// Adds a map for the specified surface type.
        /// </summary>
        /// <param name="type">type of the surface</param>
        /// <returns>added map</returns>
        public object Add(HeightBasedSurfaceTypes type)
        {
            // All three locals stay null unless type is CustomHeightSurface, which sends every
            // other type to the throw at the end.
            torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint> map = null;
            BaseMapAutomation<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint> automation = null;
            torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint junctionMapPoint = null;

            if (type == HeightBasedSurfaceTypes.CustomHeightSurface)
            {
                map = new torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>();
                // The new map is named from the library's resource string for height maps.
                map.Name = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties.Resources.MapTypesHeightMap;
                automation = new JunctionCustomHeightMapAutomation((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)map);
                // The insertion key is a JunctionMapPoint built from the HeightMap type, which
                // Insert receives together with the map.
                junctionMapPoint = new torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint((typeof(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.HeightMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>)));
            }

            // Reached with both set only from the CustomHeightSurface branch, which also sets
            // junctionMapPoint.
            if (map != null && automation != null)
            {
                // Unsubscribing first stops the handler's Add notification from reaching
                // Maps_CollectionChanged, which would otherwise add a second wrapper next to the
                // one added below.
                this.EncapsulatedObject.CollectionChanged -= Maps_CollectionChanged;
                try
                {
                    this.EncapsulatedObject.Insert(junctionMapPoint, map);
                }
                finally
                {
                    // The finally re-subscribes even if Insert throws, so later changes are still
                    // mirrored.
                    this.EncapsulatedObject.CollectionChanged += Maps_CollectionChanged;
                }
                // The wrapper is listed only after a successful Insert; if Insert throws, the list
                // is unchanged and the exception reaches the caller.
                BaseMapAutomationList.Add(automation);
                return automation;
            }
            // Any surface type other than CustomHeightSurface has no map to create and ends here.
            throw new ArgumentOutOfRangeException();
        }

        #endregion
    }
}
