/*
 * Exposes a road's height-based surface maps to COM automation clients as a collection of map
 * wrapper objects. Each explicit interface member first checks whether the call must be marshaled
 * through the invoker. If not, it holds an AutomationFlag for the duration of the call, checks
 * IsValid, and forwards to the IAdditionalHeightProfileSurfacesInternal implementation.
 * BaseMapAutomationList holds one wrapper per supported map in EncapsulatedObject: it is built by
 * InitMapCollection and kept in step by Maps_CollectionChanged. Add inserts its own map with that
 * handler detached, then adds the wrapper itself.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties;
using torneTec.Common.Automation;
using System.Collections.Specialized;
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents an AdditionalHeightProfileSurfacesAutomation object used in the RoadGenerator
    /// plugin.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAAdditionalHeightProfileSurfaces))]
    public class RoadAdditionalHeightProfileSurfacesAutomation : RoadBaseSurfacesAutomation, IMAAdditionalHeightProfileSurfaces, IAdditionalHeightProfileSurfacesInternal
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadAdditionalHeightProfileSurfacesAutomation"/> class.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public RoadAdditionalHeightProfileSurfacesAutomation(MapHandler<RoadMapPoint> handler)
            : base(handler)
        {
        }


        /// <summary>
        /// Per-instance invoker; its InvokeRequired decides whether a member must be re-dispatched
        /// through Call instead of running on the current thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region IMAAdditionalHeightProfileSurfaces Members

        /// <summary>
        /// Gets the count of surfaces.
        /// </summary>
        /// <value>The count.</value>
        int IMAAdditionalHeightProfileSurfaces.Count
        {
            get
            {
                // When dispatch is needed, the lambda calls this same explicit getter through the
                // invoker, so the real work is only in the else branch below.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> sta = 
                        new STAInvoker.STACallWrapper<int>(() => ((IMAAdditionalHeightProfileSurfaces)this).Count);
                    return m_STAInvoker.Call<int>(sta);
                }
                else
                {
                    // The flag lives exactly as long as the call, and the using block disposes it
                    // whether the call returns a value or throws.
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Once this wrapper is marked invalid, every interface member fails with a
                        // COMException instead of touching the underlying collection.
                        if (IsValid)
                        {
                            return ((IAdditionalHeightProfileSurfacesInternal)this).Count;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds a surface of the specified type.
        /// </summary>
        /// <param name="Type">The specified Type.</param>
        /// <returns>The added ModelDesk.RoadGenerator.RoadGeneratorAutomation.RoadCustomHeightMapAutomation .</returns>
        object IMAAdditionalHeightProfileSurfaces.Add(HeightBasedSurfaceTypes Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The wrapper is the explicit Add itself as a method group, and Type is passed
                // through Call, so the re-dispatched call re-enters this method unchanged.
                STAInvoker.STACallWrapper<object, HeightBasedSurfaceTypes>
                    sta = new STAInvoker.STACallWrapper<object,HeightBasedSurfaceTypes>(((IMAAdditionalHeightProfileSurfaces)this).Add);
                return m_STAInvoker.Call<object, HeightBasedSurfaceTypes>(sta, Type);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The interface cast selects the internal Add implementation rather than
                        // recursing into this explicit member.
                        return ((IAdditionalHeightProfileSurfacesInternal)this).Add(Type);
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the Enumerator.
        /// </summary> 
        /// <returns>A IEnumerator.</returns> 
        System.Collections.IEnumerator IMAAdditionalHeightProfileSurfaces.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same dispatch pattern as Count, using the explicit GetEnumerator as the wrapped
                // method.
                STAInvoker.STACallWrapper<System.Collections.IEnumerator>
                    sta = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((IMAAdditionalHeightProfileSurfaces)this).GetEnumerator);
                return m_STAInvoker.Call<System.Collections.IEnumerator>(sta);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // An enumerator is only handed out while this wrapper is valid; otherwise
                        // the COMException below is thrown.
                        return ((IAdditionalHeightProfileSurfacesInternal)this).GetEnumerator();
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="Variable">The variable.</param>
        /// <returns>A ModelDesk.RoadGenerator.RoadGeneratorAutomation.RoadCustomHeightMapAutomation .</returns>
        object IMAAdditionalHeightProfileSurfaces.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Variable is forwarded through the invoker as an untyped object, and its
                // interpretation is left to the internal Item.
                STAInvoker.STACallWrapper<object, object>
                    sta = new STAInvoker.STACallWrapper<object, object>(((IMAAdditionalHeightProfileSurfaces)this).Item);
                return m_STAInvoker.Call<object, object>(sta, Variable);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IAdditionalHeightProfileSurfacesInternal)this).Item(Variable);
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="Surface">The specified item.</param>
        /// <returns> A value that indicates whether the item is removed successful.</returns>
        bool IMAAdditionalHeightProfileSurfaces.Remove(object Surface)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The surface to remove is passed as object, exactly as received from the client,
                // to the re-dispatched call.
                STAInvoker.STACallWrapper<bool, object>
                    sta = new STAInvoker.STACallWrapper<bool, object>(((IMAAdditionalHeightProfileSurfaces)this).Remove);
                return m_STAInvoker.Call<bool, object>(sta, Surface);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The boolean result comes straight from the internal Remove.
                        return ((IAdditionalHeightProfileSurfacesInternal)this).Remove(Surface);
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes the collection of maps.
        /// </summary>
        protected override void InitMapCollection()
        {
            // Builds one wrapper per map whose Type is HeightMap, HeightSineMap or
            // TrapezoidHeightMap; any other type is skipped, so the list can be shorter than the
            // collection. The casts are direct, so a map whose Type disagrees with its class
            // throws InvalidCastException.
            foreach (Map<RoadMapPoint> map in EncapsulatedObject)
            {
                switch (map.Type)
                {
                    case MapTypes.HeightMap:
                        BaseMapAutomationList.Add(new RoadCustomHeightMapAutomation((HeightMap<RoadMapPoint>)map));
                        break;
                    case MapTypes.HeightSineMap:
                        BaseMapAutomationList.Add(new RoadSinusoidalMapAutomation((HeightSineMap<RoadMapPoint>)map));
                        break;
                    case MapTypes.TrapezoidHeightMap:
                        BaseMapAutomationList.Add(new RoadTrapezoidalMapAutomation((TrapezoidHeightMap<RoadMapPoint>)map));
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the CollectionChanged event of the Maps control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        protected override void Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Mirrors each change of the map collection onto BaseMapAutomationList so wrappers and
            // maps stay paired.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Uses the same type-to-wrapper mapping as InitMapCollection, but with
                    // as-casts: a map whose Type disagrees with its class passes null to the
                    // wrapper constructor instead of throwing here.
                    foreach (Map<RoadMapPoint> singleMap in e.NewItems)
                    {
                        switch (singleMap.Type)
                        {
                            case MapTypes.HeightMap:
                                BaseMapAutomationList.Add(new RoadCustomHeightMapAutomation(singleMap as HeightMap<RoadMapPoint>));
                                break;
                            case MapTypes.HeightSineMap:
                                BaseMapAutomationList.Add(new RoadSinusoidalMapAutomation(singleMap as HeightSineMap<RoadMapPoint>));
                                break;
                            case MapTypes.TrapezoidHeightMap:
                                BaseMapAutomationList.Add(new RoadTrapezoidalMapAutomation(singleMap as TrapezoidHeightMap<RoadMapPoint>));
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Map<RoadMapPoint> singleMap in e.OldItems)
                    {
                        // Wrappers are matched by start point (CompareTo equal to zero) and map
                        // type, not by reference. If two wrappers share both, only the first is
                        // removed.
                        foreach (BaseMapAutomation<RoadMapPoint> mapAutomation in BaseMapAutomationList)
                        {
                            if (mapAutomation.EncapsulatedObject.StartPoint.CompareTo(singleMap.StartPoint) == 0 && mapAutomation.EncapsulatedObject.Type == singleMap.Type)
                            {
                                // The break right after Remove ends the inner loop before the
                                // enumerator advances over the changed list. Marking the wrapper
                                // invalid makes later calls on a client-held reference fail.
                                BaseMapAutomationList.Remove(mapAutomation);
                                mapAutomation.IsValid = false;
                                break;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Only the first new and old items are read, so a Replace event is treated as
                    // a single-item replacement.
                    Map<RoadMapPoint> newMap = (Map<RoadMapPoint>)e.NewItems[0];
                    Map<RoadMapPoint> oldMap = (Map<RoadMapPoint>)e.OldItems[0];
                    foreach (BaseMapAutomation<RoadMapPoint> mapAutomation in BaseMapAutomationList)
                    {
                        // The old wrapper is found by the same start-point and type match used for
                        // Remove, and is removed and invalidated first.
                        if (mapAutomation.EncapsulatedObject.StartPoint.CompareTo(oldMap.StartPoint) == 0 && mapAutomation.EncapsulatedObject.Type == oldMap.Type)
                        {
                            BaseMapAutomationList.Remove(mapAutomation);
                            mapAutomation.IsValid = false;
                            break;
                        }
                    }
                    switch (newMap.Type)
                    {
                        // Replacing with a flat map only drops the old wrapper and adds none, so a
                        // flat map has no wrapper in this collection.
                        case MapTypes.FlatMap:
                            break;
                        case MapTypes.HeightMap:
                            BaseMapAutomationList.Add(new RoadCustomHeightMapAutomation(newMap as HeightMap<RoadMapPoint>));
                            break;
                        case MapTypes.HeightSineMap:
                            BaseMapAutomationList.Add(new RoadSinusoidalMapAutomation(newMap as HeightSineMap<RoadMapPoint>));
                            break;
                        case MapTypes.TrapezoidHeightMap:
                            BaseMapAutomationList.Add(new RoadTrapezoidalMapAutomation(newMap as TrapezoidHeightMap<RoadMapPoint>));
                            break;
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared, so clients holding
                    // any of them get the "Object is invalid" error rather than a stale map.
                    foreach (BaseMapAutomation<RoadMapPoint> mapAutomation in BaseMapAutomationList)
                    {
                        mapAutomation.IsValid = false;
                    }
                    BaseMapAutomationList.Clear();
                    break;
            }
        }


        #region IMAAdditionalHeightProfileSurfaces Members

        /// <summary>
        /// Adds a surface of the specified type.
        /// </summary>
        /// <param name="type">The specified Type.</param>
        /// <returns>The added ModelDesk.RoadGenerator.RoadGeneratorAutomation.RoadCustomHeightMapAutomation .</returns>
        public object Add(HeightBasedSurfaceTypes type)
        {
            // Example: SinusoidalSurface creates a HeightSineMap named from
            // Resources.MapTypesHeightSineMap, wraps it in a RoadSinusoidalMapAutomation, and
            // builds its insertion point from the HeightSineMap type.
            Map<RoadMapPoint> map = null;
            BaseMapAutomation<RoadMapPoint> newMap = null;
            RoadMapPoint p = null;
            switch (type)
            {
                case HeightBasedSurfaceTypes.CustomSurface:
                    map = new HeightMap<RoadMapPoint>();
                    map.Name = Resources.MapTypesHeightMap;
                    newMap = new RoadCustomHeightMapAutomation((HeightMap<RoadMapPoint>)map);
                    // The point is built from the map's runtime type and is passed to Insert as
                    // the position for the new map.
                    p = new RoadMapPoint(typeof(HeightMap<RoadMapPoint>));
                    break;
                case HeightBasedSurfaceTypes.SinusoidalSurface:
                    map = new HeightSineMap<RoadMapPoint>();
                    map.Name = Resources.MapTypesHeightSineMap;
                    newMap = new RoadSinusoidalMapAutomation((HeightSineMap<RoadMapPoint>)map);
                    p = new RoadMapPoint(typeof(HeightSineMap<RoadMapPoint>));
                    break;
                case HeightBasedSurfaceTypes.TrapezoidalSurface:
                    map = new TrapezoidHeightMap<RoadMapPoint>();
                    map.Name = Resources.MapTypesTrapezoidHeightMap;
                    newMap = new RoadTrapezoidalMapAutomation((TrapezoidHeightMap<RoadMapPoint>)map);
                    p = new RoadMapPoint(typeof(TrapezoidHeightMap<RoadMapPoint>));
                    break;
            }
            // An enumeration value outside the three handled cases leaves map and newMap null and
            // falls through to ArgumentOutOfRangeException.
            if (map != null && newMap != null)
            {
                // The handler is detached during Insert because Maps_CollectionChanged would
                // otherwise add a second wrapper for this map, alongside the one added below.
                EncapsulatedObject.CollectionChanged -= new NotifyCollectionChangedEventHandler(Maps_CollectionChanged);
                try
                {
                    EncapsulatedObject.Insert(p, map);
                }
                finally
                {
                    // Reattaching in finally keeps the collection tracked even if Insert throws.
                    // In that case the exception propagates and no wrapper is added.
                    EncapsulatedObject.CollectionChanged += new NotifyCollectionChangedEventHandler(Maps_CollectionChanged);
                }
                BaseMapAutomationList.Add(newMap);
                // The caller receives the same wrapper instance that was stored in the list, typed
                // as object for COM.
                return newMap;
            }
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
}
