/*
 * Keeps a list of COM automation wrappers in step with a road map collection, wrapping each
 * friction map and tire map it holds and skipping every other map type. InitMapCollection fills
 * the list from the maps already present. Maps_CollectionChanged then updates it as maps are
 * added, removed, replaced or reset, and marks dropped wrappers invalid. Each IMAFrictionSurfaces
 * member routes its call through m_STAInvoker, rejects calls on an invalid object with a
 * COMException, and hands the work to the IFrictionSurfacesInternal implementation. Add creates a
 * new map with its wrapper and inserts it while the change handler is detached.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Specialized;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Common.Automation;
using MDRoad = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using MDRoadInt = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    #region RoadFrictionSurfacesAutomation
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAFrictionSurfaces))]
    [ComVisible(true)]
    public class RoadFrictionSurfacesAutomation : RoadBaseSurfacesAutomation, IMAFrictionSurfaces, IFrictionSurfacesInternal
    {
        #region Members
        /// <summary>
        /// Each instance owns its own invoker, and every IMAFrictionSurfaces member asks it whether
        /// the call must be passed on before running its body.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Instantiations
        public RoadFrictionSurfacesAutomation(MapHandler<RoadMapPoint> handler)
            : base(handler)
        {
        }
        #endregion

        #region Overrides
        protected override void InitMapCollection()
        {
            // Only FrictionMap and TireMap entries get a wrapper; maps of other types stay in the
            // collection but never appear in BaseMapAutomationList.
            foreach (Map<RoadMapPoint> map in EncapsulatedObject)
            {
                switch (map.Type)
                {
                    case MDRoadInt.MapTypes.FrictionMap:
                        BaseMapAutomationList.Add(new RoadCustomFrictionMapAutomation((FrictionMap<RoadMapPoint>)map));
                        break;
                    case MDRoadInt.MapTypes.TireMap:
                        BaseMapAutomationList.Add(new RoadSurfaceConditionMapAutomation((TireMap<RoadMapPoint>)map));
                        break;
                }
            }
        }

        /// <summary>
        /// Wrappers are matched to maps by start point (CompareTo returning 0) and by map type, not
        /// by reference. A removed map therefore takes out the first wrapper that has the same
        /// start point and type.
        /// </summary>
        protected override void Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Maps of any other type are passed over here, just as in InitMapCollection,
                    // so no wrapper is made for them.
                    foreach (Map<RoadMapPoint> map in e.NewItems)
                    {
                        switch (map.Type)
                        {
                            case MDRoadInt.MapTypes.FrictionMap:
                                BaseMapAutomationList.Add(new RoadCustomFrictionMapAutomation(map as FrictionMap<RoadMapPoint>));
                                break;
                            case MDRoadInt.MapTypes.TireMap:
                                BaseMapAutomationList.Add(new RoadSurfaceConditionMapAutomation(map as TireMap<RoadMapPoint>));
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (Map<RoadMapPoint> map in e.OldItems)
                        {
                            foreach (BaseMapAutomation<RoadMapPoint> mapAutomation in BaseMapAutomationList)
                            {
                                if (mapAutomation.EncapsulatedObject.StartPoint.CompareTo(map.StartPoint) == 0 && mapAutomation.EncapsulatedObject.Type == map.Type)
                                {
                                    // The break right after Remove limits removal to one wrapper
                                    // per removed map. It also stops the loop from going on over
                                    // the list it has just changed.
                                    BaseMapAutomationList.Remove(mapAutomation);
                                    // Marking the dropped wrapper invalid makes members that check
                                    // IsValid, as the ones below do, throw instead of acting on a
                                    // map that has left the collection.
                                    mapAutomation.IsValid = false;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    {
                        // Only the first new item and the first old item are handled, so a replace
                        // event covering several items updates just one wrapper. The old wrapper
                        // is removed and invalidated, and a fresh wrapper is built for the new map
                        // rather than reusing the old one.
                        Map<RoadMapPoint> map = (Map<RoadMapPoint>)e.NewItems[0];
                        Map<RoadMapPoint> oldMap = (Map<RoadMapPoint>)e.OldItems[0];
                        foreach (BaseMapAutomation<RoadMapPoint> mapAuto in BaseMapAutomationList)
                        {
                            if (mapAuto.EncapsulatedObject.StartPoint.CompareTo(oldMap.StartPoint) == 0 && mapAuto.EncapsulatedObject.Type == oldMap.Type)
                            {
                                BaseMapAutomationList.Remove(mapAuto);
                                mapAuto.IsValid = false;
                                break;
                            }
                        }
                        switch (map.Type)
                        {
                            case MDRoadInt.MapTypes.FrictionMap:
                                BaseMapAutomationList.Add(new RoadCustomFrictionMapAutomation(map as FrictionMap<RoadMapPoint>));
                                break;
                            case MDRoadInt.MapTypes.TireMap:
                                BaseMapAutomationList.Add(new RoadSurfaceConditionMapAutomation(map as TireMap<RoadMapPoint>));
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated and the list is emptied; no wrappers are
                    // rebuilt here for maps present after the reset.
                    foreach (BaseMapAutomation<RoadMapPoint> map in BaseMapAutomationList)
                    {
                        map.IsValid = false;
                    }
                    BaseMapAutomationList.Clear();
                    break;
                // A move neither adds nor drops maps, and the wrapper list keeps its order.
                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }
        #endregion

        #region Methods

        int IMAFrictionSurfaces.Count
        {
            get
            {
                // The delegate points back at this same getter, so a passed-on call goes through
                // the same check, the validity test and the internal Count.
                STAInvoker.STACallWrapper<int> stdl = () => ((IMAFrictionSurfaces)this).Count;
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(stdl);
                }
                // The AutomationFlag is held only while the validity test and internal call run,
                // and it is disposed even when the COMException is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IFrictionSurfacesInternal)this).Count;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        object IMAFrictionSurfaces.Add(FrictionBasedSurfaceTypes Type)
        {
            // Same pattern as Count: the call is passed on if required; otherwise IsValid is
            // checked and the internal Add does the work.
            STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes> stdl = ((IMAFrictionSurfaces)this).Add;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<object, FrictionBasedSurfaceTypes>(stdl, Type);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IFrictionSurfacesInternal)this).Add(Type);
                }
                throw new COMException("Object is invalid.");
            }
        }

        IEnumerator IMAFrictionSurfaces.GetEnumerator()
        {
            STAInvoker.STACallWrapper<IEnumerator> stdl = ((IMAFrictionSurfaces)this).GetEnumerator;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<IEnumerator>(stdl);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IFrictionSurfacesInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }

        object IMAFrictionSurfaces.Item(object Variable)
        {
            STAInvoker.STACallWrapper<object, object> stdl = ((IMAFrictionSurfaces)this).Item;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<object, object>(stdl, Variable);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IFrictionSurfacesInternal)this).Item(Variable);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Returns whatever the internal Remove reports; an invalid object throws rather than
        /// returning false.
        /// </summary>
        bool IMAFrictionSurfaces.Remove(object Surface)
        {
            STAInvoker.STACallWrapper<bool, object> stdl = ((IMAFrictionSurfaces)this).Remove;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object>(stdl, Surface);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IFrictionSurfacesInternal)this).Remove(Surface);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Creates an empty map of the requested kind, named from the resources, together with its
        /// wrapper. It inserts the map at a start point built from the map type. Any other type
        /// value leaves map null and ends in ArgumentOutOfRangeException before the collection is
        /// touched. The returned object is the wrapper, not the map.
        /// </summary>
        public object Add(FrictionBasedSurfaceTypes type)
        {
            Map<RoadMapPoint> map = null;
            BaseMapAutomation<RoadMapPoint> mapAutomation = null;
            RoadMapPoint startPoint = null;

            switch (type)
            {
                case FrictionBasedSurfaceTypes.CustomFrictionMap:
                    {
                        map = new FrictionMap<RoadMapPoint>();
                        map.Name = MDRoad.Properties.Resources.MapTypesFrictionMap;
                        mapAutomation = new RoadCustomFrictionMapAutomation(map as FrictionMap<RoadMapPoint>);
                        startPoint = new RoadMapPoint(typeof(FrictionMap<RoadMapPoint>));
                    }
                    break;
                case FrictionBasedSurfaceTypes.TireFrictionMap:
                    {
                        map = new TireMap<RoadMapPoint>();
                        map.Name = MDRoad.Properties.Resources.MapTypesTireMap;
                        mapAutomation = new RoadSurfaceConditionMapAutomation(map as TireMap<RoadMapPoint>);
                        startPoint = new RoadMapPoint(typeof(TireMap<RoadMapPoint>));
                    }
                    break;
            }
            if (map != null && mapAutomation != null)
            {
                // The handler is detached during Insert so that a change event raised by the
                // insert cannot make Maps_CollectionChanged add a second wrapper for this map. The
                // wrapper is added by hand afterwards.
                EncapsulatedObject.CollectionChanged -= Maps_CollectionChanged;
                try
                {
                    EncapsulatedObject.Insert(startPoint, map);
                }
                finally
                {
                    // Re-attached in finally, so a failing Insert does not leave the wrapper list
                    // cut off from later collection changes.
                    EncapsulatedObject.CollectionChanged += Maps_CollectionChanged;
                }
                // Reached only when Insert succeeded; if Insert throws, no wrapper is added and
                // the exception propagates.
                BaseMapAutomationList.Add(mapAutomation);
                return mapAutomation;
            }
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
    #endregion
}
