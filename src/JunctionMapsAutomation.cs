/*
 * Publishes the friction-based surfaces of a junction to COM. One class is a collection wrapper
 * that mirrors the friction and tire maps held by a MapHandler. The other wraps the table of a
 * single friction map. JunctionFrictionSurfacesAutomation keeps BaseMapAutomationList in step with
 * the maps in three ways: InitMapCollection wraps the existing maps, Maps_CollectionChanged
 * follows later changes, and Add creates a map and its wrapper itself while unsubscribed from
 * change notifications. Wrappers that lose their map are marked invalid rather than discarded.
 * Every COM-facing member in both classes either passes itself to a per-object invoker, or holds
 * an AutomationFlag, checks IsValid and forwards to an internal interface.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Map = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Map<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>;
using RoadResources = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties.Resources;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object through its interfaces only, and
    /// IMAFrictionSurfaces is the default one.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAFrictionSurfaces))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionFrictionSurfacesAutomation : JunctionBaseSurfacesAutomation, IMAFrictionSurfaces, IFrictionSurfacesInternal
    {
        /// <summary>
        /// Count follows the same marshal, flag, IsValid and forward sequence as every COM member
        /// here; the number itself comes from IFrictionSurfacesInternal.
        /// </summary>
        int IMAFrictionSurfaces.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string must equal the explicit implementation's metadata name,
                    // including the namespace of IMAFrictionSurfaces, or CreateDelegate throws
                    // when the delegate is created.
                    STAInvoker.STACallWrapper<int> method = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.get_Count");
                    return m_STAInvoker.Call<int>(method);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IFrictionSurfacesInternal)this).Count;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the call is marshalled, Type travels with the delegate into the re-entered call;
        /// the created surface wrapper goes back to the COM caller as a plain object.
        /// </summary>
        object IMAFrictionSurfaces.Add(FrictionBasedSurfaceTypes Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes> method = (STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, FrictionBasedSurfaceTypes>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Add");
                return m_STAInvoker.Call<object, FrictionBasedSurfaceTypes>(method, Type);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IFrictionSurfacesInternal)this).Add(Type);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }            
        }

        /// <summary>
        /// The enumerator is returned after the AutomationFlag is disposed, so the caller's
        /// iteration runs outside the flag, and this member makes no further IsValid check during
        /// it.
        /// </summary>
        IEnumerator IMAFrictionSurfaces.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> method = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.GetEnumerator");
                return m_STAInvoker.Call<IEnumerator>(method);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IFrictionSurfacesInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Variable is passed through as an untyped object; IFrictionSurfacesInternal.Item decides
        /// how it selects a surface.
        /// </summary>
        object IMAFrictionSurfaces.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, object> method = (STAInvoker.STACallWrapper<object, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Item");
                return m_STAInvoker.Call<object, object>(method, Variable);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IFrictionSurfacesInternal)this).Item(Variable);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Surface is forwarded exactly as received, and the bool result is the internal Remove's
        /// answer.
        /// </summary>
        bool IMAFrictionSurfaces.Remove(object Surface)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> method = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAFrictionSurfaces.Remove");
                return m_STAInvoker.Call<bool, object>(method, Surface);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IFrictionSurfacesInternal)this).Remove(Surface);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Per-instance invoker that every IMAFrictionSurfaces member checks first.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The handler is passed unchanged to JunctionBaseSurfacesAutomation; this constructor sets
        /// no state of its own.
        /// </summary>
        public JunctionFrictionSurfacesAutomation(MapHandler<JunctionMapPoint> handler)
            : base(handler)
        { }

        //defines, which custom surfaces exist by querying the available maps 
        //and creating COM interfaces for them 
        protected override void InitMapCollection()
        {
            // Maps of any type other than FrictionMap or TireMap get no wrapper, so the list can
            // hold fewer entries than there are maps.
            foreach (Map map in EncapsulatedObject)
            {
                switch (map.Type)
                {
                    case MapTypes.FrictionMap:
                        // The direct cast requires the map's runtime class to agree with its Type
                        // value; an entry typed FrictionMap that is not a
                        // FrictionMap<JunctionMapPoint> throws InvalidCastException here.
                        BaseMapAutomationList.Add(new JunctionCustomFrictionMapAutomation((FrictionMap<JunctionMapPoint>)map));
                        break;
                    case MapTypes.TireMap:
                        BaseMapAutomationList.Add(new JunctionSurfaceConditionMapAutomation((TireMap<JunctionMapPoint>)map));
                        break;
                }
            }
        }

        //Called whenever the collection containing the map changes (items added, remove, or deleted)
        protected override void Maps_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the Add, Remove, Replace and Reset actions are handled; any other action, such
            // as Move, leaves the list as it is.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // Each new map passes the same type filter as InitMapCollection, and its
                        // wrapper is appended to the end of the list, whatever index the map was
                        // inserted at.
                        foreach (Map map in e.NewItems)
                        {
                            switch (map.Type)
                            {
                                case MapTypes.FrictionMap:
                                    // Here the map is converted with as, so a mismatch between
                                    // Type and the runtime class hands the wrapper null instead of
                                    // throwing.
                                    BaseMapAutomationList.Add(new JunctionCustomFrictionMapAutomation(map as FrictionMap<JunctionMapPoint>));
                                    break;
                                case MapTypes.TireMap:
                                    BaseMapAutomationList.Add(new JunctionSurfaceConditionMapAutomation(map as TireMap<JunctionMapPoint>));
                                    break;
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        // Wrappers are matched to removed maps by StartPoint comparing equal and
                        // by the same Type, not by reference. For example, removing a friction map
                        // whose start point compares equal to a wrapper's friction map drops that
                        // wrapper, while a tire map at the same point keeps its own.
                        foreach (Map oldMap in e.OldItems)
                        {
                            foreach (BaseMapAutomation<JunctionMapPoint> baseMapAutomation in BaseMapAutomationList)
                            {
                                if ((baseMapAutomation.EncapsulatedObject.StartPoint.CompareTo(oldMap.StartPoint) == 0)
                                    && (baseMapAutomation.EncapsulatedObject.Type == oldMap.Type))
                                {
                                    // The removal inside the foreach is followed at once by break,
                                    // so the loop is left before it would go on over the changed
                                    // list; at most one wrapper goes for each removed map.
                                    BaseMapAutomationList.Remove(baseMapAutomation);
                                    //also invalidate removed object
                                    baseMapAutomation.IsValid = false;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                    {
                        // Only the first new item and the first old item are read, so a Replace
                        // that carries several items updates just one pair.
                        var newMap = (Map)e.NewItems[0];
                        var oldMap = (Map)e.OldItems[0];
                        // Uses the same StartPoint and Type match, and the same removal followed
                        // by break, as Remove; if nothing matches, no wrapper is dropped but the
                        // new one is still added.
                        foreach (BaseMapAutomation<JunctionMapPoint> baseMapAutomation in BaseMapAutomationList)
                        {
                            if ((baseMapAutomation.EncapsulatedObject.StartPoint.CompareTo(oldMap.StartPoint) == 0)
                                && (baseMapAutomation.EncapsulatedObject.Type == oldMap.Type))
                            {
                                BaseMapAutomationList.Remove(baseMapAutomation);
                                //also invalidate removed item
                                baseMapAutomation.IsValid = false;
                                break;
                            }
                        }
                        // The replacement wrapper is appended at the end instead of taking the old
                        // wrapper's place; if the new map is of any other type, the map ends up
                        // with no wrapper at all.
                        switch (newMap.Type)
                        {
                            case MapTypes.FrictionMap:
                                BaseMapAutomationList.Add(new JunctionCustomFrictionMapAutomation(newMap as FrictionMap<JunctionMapPoint>));
                                break;
                            case MapTypes.TireMap:
                                BaseMapAutomationList.Add(new JunctionSurfaceConditionMapAutomation(newMap as TireMap<JunctionMapPoint>));
                                break;
                        }
                        break;
                    }
                // Wrappers are invalidated before Clear, while the list still reaches them, so
                // later calls through them that check IsValid fail; the list is not rebuilt from
                // the current maps afterwards.
                case NotifyCollectionChangedAction.Reset:
                    {
                        //clear list and all maps all maps listed are automatically invalidated
                        foreach (var automation in BaseMapAutomationList)
                        {
                            automation.IsValid = false;
                        }
                        BaseMapAutomationList.Clear();
                        break;
                    }
            }
        }

        /// <summary>
        /// Creates a new empty map of the requested kind and inserts it under a fresh
        /// JunctionMapPoint built from the map's type, then returns its wrapper. Friction yields a
        /// friction map wrapper and TireModel a surface condition map wrapper. Any other value
        /// throws ArgumentOutOfRangeException before anything is created.
        /// </summary>
        public object Add(FrictionBasedSurfaceTypes type)
        {
            if (type == FrictionBasedSurfaceTypes.Friction)
            {
                var map = new FrictionMap<JunctionMapPoint>();
                // The name comes from the shared road resources, so every friction map added here
                // starts with the same name.
                map.Name = RoadResources.MapTypesFrictionMap;
                // The wrapper is built before Insert because the CollectionChanged path, which
                // would normally wrap the map, is switched off for the insertion.
                var frictionMapAutomation = new JunctionCustomFrictionMapAutomation(map);
                var junctionMapPoint = new JunctionMapPoint(typeof(FrictionMap<JunctionMapPoint>));

                // The handler is detached during Insert. Otherwise the Add notification would
                // create a second wrapper for this map alongside the one added below. It is
                // reattached even if Insert throws.
                EncapsulatedObject.CollectionChanged -= Maps_CollectionChanged;
                try
                {
                    EncapsulatedObject.Insert(junctionMapPoint, map);
                }
                finally
                {
                    EncapsulatedObject.CollectionChanged += Maps_CollectionChanged;
                }
                // The wrapper is appended only once Insert has returned; if Insert throws, the
                // exception propagates and no wrapper is added or returned.
                BaseMapAutomationList.Add(frictionMapAutomation);
                return frictionMapAutomation;
            }
            if (type == FrictionBasedSurfaceTypes.TireModel)
            {
                // Tire branch: same steps as the friction branch, with the tire map type, its
                // resource name and a surface condition wrapper.
                var map = new TireMap<JunctionMapPoint>();
                map.Name = RoadResources.MapTypesTireMap;
                var surfaceConditionMapAutomation = new JunctionSurfaceConditionMapAutomation(map);
                var junctionMapPoint = new JunctionMapPoint(typeof(TireMap<JunctionMapPoint>));

                // Detaching here keeps the Add notification from wrapping this tire map a second
                // time, just as in the friction branch.
                EncapsulatedObject.CollectionChanged -= Maps_CollectionChanged;
                try
                {
                    EncapsulatedObject.Insert(junctionMapPoint, map);
                }
                finally
                {
                    EncapsulatedObject.CollectionChanged += Maps_CollectionChanged;
                }
                // As in the friction branch, the wrapper is appended only after a successful
                // Insert, which keeps the list and the maps in step.
                BaseMapAutomationList.Add(surfaceConditionMapAutomation);
                return surfaceConditionMapAutomation;
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Same COM table wrapper as the junction height table, over a junction friction map: each
    /// IMATable member either goes through its own invoker or, once IsValid holds, forwards to
    /// ITableInternal under an AutomationFlag.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMATable))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionFrictionTableAutomation : FrictionTableAutomation<JunctionMapPoint>, IMATable
    {
        double[,] IMATable.Values
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must stay the explicit getter's full metadata name for
                    // CreateDelegate to bind it to this instance.
                    STAInvoker.STACallWrapper<double[,]> method = (STAInvoker.STACallWrapper<double[,]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[,]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_Values");
                    return m_STAInvoker.Call<double[,]>(method);
                }
                else
                {
                    // The flag covers only the IsValid check and the internal call, and it is
                    // released even when the invalid-object exception is thrown.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ITableInternal)this).Values;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double[] IMATable.VectorD
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double[]> method = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorD");
                    return m_STAInvoker.Call<double[]>(method);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ITableInternal)this).VectorD;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double[] IMATable.VectorS
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double[]> method = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorS");
                    return m_STAInvoker.Call<double[]>(method);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ITableInternal)this).VectorS;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        bool IMATable.SetConstantValue(double Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Value is passed to the invoker along with the delegate, so the re-entered call
                // sets the same constant.
                STAInvoker.STACallWrapper<bool, double> method = (STAInvoker.STACallWrapper<bool, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetConstantValue");
                return m_STAInvoker.Call<bool, double>(method, Value);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ITableInternal)this).SetConstantValue(Value);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        bool IMATable.SetTable(object VectorS, object VectorD, object Values)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The three object arguments are forwarded unconverted, in the order S, D, Values,
                // to the re-entered call.
                STAInvoker.STACallWrapper<bool, object, object, object> method = (STAInvoker.STACallWrapper<bool, object, object, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object, object, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetTable");
                return m_STAInvoker.Call<bool, object, object, object>(method, VectorS, VectorD, Values);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Any checking of the vectors and values against each other is left to
                        // ITableInternal.SetTable; this wrapper only decides whether the call may
                        // proceed.
                        return ((ITableInternal)this).SetTable(VectorS, VectorD, Values);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Each friction table wrapper creates and keeps its own invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The friction map goes straight to FrictionTableAutomation; this class keeps no other
        /// state.
        /// </summary>
        public JunctionFrictionTableAutomation(FrictionMap<JunctionMapPoint> map) : base(map) { }
    }
}
