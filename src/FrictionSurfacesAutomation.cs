/*
 * Presents the friction maps and tire maps of a map handler to COM clients. Friction maps are
 * wrapped as CustomFrictionMapAutomation, tire maps as SurfaceConditionMapAutomation, and any
 * other map type is skipped. Each explicit IMAFrictionSurfaces member either redispatches itself
 * through the invoker or runs under an AutomationFlag, checks IsValid, and forwards through the
 * internal interface to the public members here and in the base class. The wrapper list is filled
 * at construction and then kept current by the CollectionChanged handler. Add inserts into the
 * handler itself with that handler detached, so the new map is not wrapped twice.
 */
using System;
using System.Collections.Generic;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Data;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Internal = torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// The contents of the Friction Maps.
    /// </summary>
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FrictionSurfacesAutomation : BaseSurfacesAutomation, Internal.IFrictionSurfacesInternal, IMAFrictionSurfaces
    {
        #region IMAFrictionSurfaces
        /// <summary>
        /// One invoker per instance; its InvokeRequired decides whether a COM call is redispatched
        /// or run directly.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Every COM member below follows the same pattern. The name string has to match this exact
        /// explicit interface member, or CreateDelegate throws ArgumentException. When
        /// InvokeRequired is true, the invoker calls the same member again through that delegate.
        /// </summary>
        int IMAFrictionSurfaces.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> func =
                            (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.get_Count");
                    return m_STAInvoker.Call<int>(func);
                }
                else
                {
                    // The using block disposes the flag even when the COMException for an invalid
                    // object leaves the block.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((Internal.IFrictionSurfacesInternal)this).Count;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        object IMAFrictionSurfaces.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, object> func =
                        (STAInvoker.STACallWrapper<object, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, object>), this, 
                        "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Item");
                return m_STAInvoker.Call<object, object>(func, Variable);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((Internal.IFrictionSurfacesInternal)this).Item(Variable);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        System.Collections.IEnumerator IMAFrictionSurfaces.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> func =
                        (STAInvoker.STACallWrapper<System.Collections.IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<System.Collections.IEnumerator>), this, 
                        "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.GetEnumerator");
                return m_STAInvoker.Call<System.Collections.IEnumerator>(func);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((Internal.IFrictionSurfacesInternal)this).GetEnumerator();
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        object IMAFrictionSurfaces.Add(FrictionBasedSurfaceTypes Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes> func =
                        (STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes>), this, 
                        "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Add");
                return m_STAInvoker.Call<object, FrictionBasedSurfaceTypes>(func, Type);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((Internal.IFrictionSurfacesInternal)this).Add(Type);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        bool IMAFrictionSurfaces.Remove(object Surface)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> func =
                        (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, 
                        "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Remove");
                return m_STAInvoker.Call<bool, object>(func, Surface);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((Internal.IFrictionSurfacesInternal)this).Remove(Surface);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates a new friction surfaces using the handler with all the types of friction surfaces controlling the contents.
        /// </summary>
        /// <param name="BaseMapHandler">A handler containing a collection of friction map.</param>
        public FrictionSurfacesAutomation(BaseMapHandler BaseMapHandler)
            : base(BaseMapHandler)
        {
        }


        /// <summary>
        /// Initializes the wrapper collection with wrappers for all contained friction surfaces in the handler
        /// </summary>
        protected override void InitMapCollection()
        {
            // Wrappers take the handler's enumeration order. This runs from the base constructor,
            // before this class's constructor body.
            foreach (BaseMap baseMap in (ItemHandler<MapPoint, BaseMap>)Maps)
            {
                // The casts assume that a Type of FrictionMap means a FrictionMap instance and a
                // Type of TireMap means a TireMap instance.
                switch (baseMap.Type)
                {
                    case MapTypes.FrictionMap:
                        BaseMapAutomationList.Add(new CustomFrictionMapAutomation((FrictionMap)baseMap));
                        break;
                    case MapTypes.TireMap:
                        BaseMapAutomationList.Add(new SurfaceConditionMapAutomation((TireMap)baseMap));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a new friction surface to the file.
        /// </summary>
        /// <param name="Type">A friction map type identifier indicating the type of surface to be added.</param>
        /// <returns>An automation wrapper for the newly added friction surface.</returns>
        public object Add(FrictionBasedSurfaceTypes Type)
        {
            // Map, wrapper and key are created together for one surface type; an unhandled type
            // leaves all three null.
            BaseMap Map = null;
            BaseMapAutomation Aut = null;
            MapPoint Point = null;

            switch (Type)
            {
                case FrictionBasedSurfaceTypes.CustomFriction:
                    Map = new FrictionMap();
                    Aut = new CustomFrictionMapAutomation((FrictionMap)Map);
                    // Unlike the key used by Remove, this key is built from the map type alone.
                    Point = new MapPoint(typeof(FrictionMap));
                    break;
                case FrictionBasedSurfaceTypes.SurfaceCondition:
                    Map = new TireMap();
                    Aut = new SurfaceConditionMapAutomation((TireMap)Map);
                    Point = new MapPoint(typeof(TireMap));
                    break;
                default:
                    break;
            }

            // Nothing is inserted for an unhandled type, and the caller gets null.
            if (Map != null && Aut != null)
            {
                ((BaseMapHandler)Maps).CollectionChanged -= new NotifyCollectionChangedEventHandler(m_Maps_CollectionChanged);
                // The finally block reattaches the handler even if Insert throws. In that case Aut
                // is never added to the list and the exception reaches the caller.
                try
                {
                    ((ItemHandler<MapPoint, BaseMap>)Maps).Insert(Point, Map);
                }
                finally
                {
                    ((BaseMapHandler)Maps).CollectionChanged += new NotifyCollectionChangedEventHandler(m_Maps_CollectionChanged);
                }
                // Added only after Insert succeeds, so the list and the handler stay consistent.
                BaseMapAutomationList.Add(Aut);
                return Aut;
            }

            return null;
        }


        /// <summary>
        /// Updates the wrapper collection when the original handler has changed its contents.
        /// </summary>
        protected override void m_Maps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Mirrors each handler change into the wrapper list; change actions not listed below
            // are ignored.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Each added map gets a wrapper based on its Type; other map types are
                    // skipped, as in InitMapCollection.
                    foreach (BaseMap map in e.NewItems)
                    {
                        switch (map.Type)
                        {
                            case MapTypes.FrictionMap:
                                BaseMapAutomationList.Add(new CustomFrictionMapAutomation(map as FrictionMap));
                                break;
                            case MapTypes.TireMap:
                                BaseMapAutomationList.Add(new SurfaceConditionMapAutomation(map as TireMap));
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (BaseMap map in e.OldItems)
                    {
                        // A wrapper matches when its map's start point compares equal and its map
                        // Type is the same.
                        foreach (BaseMapAutomation mapAut in BaseMapAutomationList)
                        {
                            if (mapAut.MapToWrap.StartPoint.CompareTo(map.StartPoint) == 0 &&
                                mapAut.MapToWrap.Type == map.Type)
                            {
                                BaseMapAutomationList.Remove(mapAut);
                                mapAut.IsValid = false;
                                // The break is required. Going on with foreach after removing from
                                // the list would make the next MoveNext throw
                                // InvalidOperationException.
                                break;
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Only the first new item and the first old item are handled.
                    BaseMap NewValue = (BaseMap)e.NewItems[0];
                    BaseMap OldValue = (BaseMap)e.OldItems[0];

                    foreach (BaseMapAutomation mapAut in BaseMapAutomationList)
                    {
                        if (mapAut.MapToWrap.StartPoint.CompareTo(OldValue.StartPoint) == 0 &&
                            mapAut.MapToWrap.Type == OldValue.Type)
                        {
                            BaseMapAutomationList.Remove(mapAut);
                            // The replaced wrapper is marked invalid, so a client still holding it
                            // gets "Object is invalid." on its next call.
                            mapAut.IsValid = false;
                            break;
                        }
                    }

                    // The replacement is appended at the end of the list, not put back at the old
                    // wrapper's index.
                    switch (NewValue.Type)
                    {
                        case MapTypes.FrictionMap:
                            BaseMapAutomationList.Add(new CustomFrictionMapAutomation(NewValue as FrictionMap));
                            break;
                        case MapTypes.TireMap:
                            BaseMapAutomationList.Add(new SurfaceConditionMapAutomation(NewValue as TireMap));
                            break;
                        default:
                            break;
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared, so references that
                    // clients already hold stop working instead of referring to maps that are
                    // gone.
                    foreach (BaseMapAutomation mapAut in BaseMapAutomationList)
                    {
                        mapAut.IsValid = false;
                    }

                    BaseMapAutomationList.Clear();
                    break;
                default:
                    break;
            }
        }
    }
}
