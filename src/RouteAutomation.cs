/*
 * Exposes one road route from the scenario data to automation clients through COM, wrapping the
 * RoadRoute passed to the constructor. Every explicit IMARoute member takes the same path: if the
 * invoker reports that marshalling is required, it re-enters itself through the invoker. Otherwise
 * it opens an AutomationFlag scope, checks IsValid and forwards to the matching public
 * IRouteInternal member, throwing a COMException once the wrapper is disabled. The public members
 * read and change the wrapped route directly. DisableElement invalidates the element collection
 * built in the constructor and drops the route.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadRoute = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Route;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARoute))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RouteAutomation : ValidElement, IMARoute, IRouteInternal
    {
        /// <summary>
        /// Message for the COMException that every explicit member throws once IsValid is false.
        /// </summary>
        private const string errorTextInvalidObject = "Object is invalid.";

        /// <summary>
        /// Built once in the constructor over the route's section list. Route hands out this same
        /// instance, RemoveLastElement uses its Count, and DisableElement marks it invalid together
        /// with this wrapper.
        /// </summary>
        private RouteElementsAutomation routeElements;

        #region IMARoute Explicit Members

        RouteDirectionTypeInternal IMARoute.Direction
        {
            get
            {
                // When the invoker reports a required invoke, the getter calls itself through the
                // invoker and returns that result. This means the validity check and the read run
                // only on the invoker's side; the same pattern opens every explicit member below.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RouteDirectionTypeInternal> call = () => ((IMARoute)this).Direction;
                    return m_STAInvoker.Call<RouteDirectionTypeInternal>(call);
                }
                // The flag object is disposed when the block ends, whether by the return or by the
                // exception below.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteInternal)this).Direction;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        bool IMARoute.IsClosed
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = () => ((IMARoute)this).IsClosed;
                    return m_STAInvoker.Call<bool>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteInternal)this).IsClosed;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        bool IMARoute.IsConsistent
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = () => ((IMARoute)this).IsConsistent;
                    return m_STAInvoker.Call<bool>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteInternal)this).IsConsistent;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        string IMARoute.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMARoute)this).Name;
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteInternal)this).Name;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value travels as the marshalled call's argument, and the return right
                    // after keeps the assignment from also running on this thread.
                    STAInvoker.STACallWrapperVoid<string> call = newName => ((IMARoute)this).Name = newName;
                    m_STAInvoker.Call<string>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IRouteInternal)this).Name = value;
                        return;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        IMARouteElements IMARoute.PossibleSuccessors
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMARouteElements> call = () => ((IMARoute)this).PossibleSuccessors;
                    return m_STAInvoker.Call<IMARouteElements>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The internal collection is cast back to the COM interface, so the object
                        // Route and PossibleSuccessors hand out must implement IMARouteElements.
                        return (IMARouteElements)((IRouteInternal)this).PossibleSuccessors;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        IMARouteElements IMARoute.Route
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMARouteElements> call = () => ((IMARoute)this).Route;
                    return m_STAInvoker.Call<IMARouteElements>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMARouteElements)((IRouteInternal)this).Route;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        bool IMARoute.AddElement(IMARouteElement Element)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, IMARouteElement> call = element => ((IMARoute)this).AddElement(element);
                return m_STAInvoker.Call<bool, IMARouteElement>(call, Element);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The COM argument is cast to IRouteElementInternal, so an object without that
                    // interface fails with an InvalidCastException before reaching AddElement.
                    return ((IRouteInternal)this).AddElement((IRouteElementInternal)Element);
                }
                throw new COMException(errorTextInvalidObject);
            }
        }

        bool IMARoute.CanCloseRoute()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> call = () => ((IMARoute)this).CanCloseRoute();
                return m_STAInvoker.Call<bool>(call);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IRouteInternal)this).CanCloseRoute();
                }
                throw new COMException(errorTextInvalidObject);
            }
        }

        bool IMARoute.CloseRoute()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> call = () => ((IMARoute)this).CloseRoute();
                return m_STAInvoker.Call<bool>(call);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IRouteInternal)this).CloseRoute();
                }
                throw new COMException(errorTextInvalidObject);
            }
        }

        bool IMARoute.RemoveLastElement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> call = () => ((IMARoute)this).RemoveLastElement();
                return m_STAInvoker.Call<bool>(call);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IRouteInternal)this).RemoveLastElement();
                }
                throw new COMException(errorTextInvalidObject);
            }
        }

        /// <summary>
        /// Although declared after the members that use it, it is a field initializer, so it is set
        /// before the constructor body runs.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        
        public RouteAutomation(RoadRoute route)
        {
            if (route == null)
            {
                // A null route is rejected before anything is stored, so EncapsulatedObject is
                // non-null until DisableElement clears it.
                throw new ArgumentNullException("Route");
            }
            EncapsulatedObject = route;

            routeElements = new RouteElementsAutomation(route.SectionsReadOnlyList);
        }

        /// <summary>
        /// The underlying AM route element
        /// </summary>
        internal RoadRoute EncapsulatedObject { get; private set; }

        /// <summary>
        /// Disables this object
        /// </summary>
        protected override void DisableElement()
        {
            // Only the constructor's collection is invalidated; collections handed out by
            // PossibleSuccessors are separate objects. After this the public members would
            // dereference null, while the explicit members stop earlier at their IsValid check.
            routeElements.IsValid = false;
            EncapsulatedObject = null;
        }

        #region IMARoute Members

        /// <summary>
        /// Only RouteElementAutomation objects are accepted; any other implementation, and null,
        /// returns false without touching the route. Otherwise the result is whatever the route's
        /// Add reports.
        /// </summary>
        public bool AddElement(IRouteElementInternal Element)
        {
            if (Element is RouteElementAutomation routeElement)
            {
                // The element is added by the start connection point of its wrapped section; the
                // as cast gives null when that point is not a RoadConnectionPoint.
                RoadConnectionPoint endConnectionPoint = routeElement.EncapsulatedObject.StartConnectionPoint as RoadConnectionPoint;

                if (EncapsulatedObject.Add(endConnectionPoint))
                    return true;
            }

            return false;
        }

        public bool CanCloseRoute()
        {
            return EncapsulatedObject.IsCloseable;
        }

        public bool CloseRoute()
        {
            // The flag is set and then read back, so the result is the state the route actually
            // ends in rather than a constant true.
            EncapsulatedObject.IsClosed = true;
            return EncapsulatedObject.IsClosed;
        }

        public bool IsClosed
        {
            get
            {
                return EncapsulatedObject.IsClosed;
            }
        }

        public bool IsConsistent
        {
            get
            {
                // Consistency is the wrapped route's own IsValid, not this wrapper's IsValid
                // inherited from ValidElement.
                return EncapsulatedObject.IsValid;
            }
        }

        public string Name
        {
            get
            {
                return EncapsulatedObject.Name;
            }
            set
            {
                // Assigning the current name again does nothing and never throws; only a real
                // change goes through the check below.
                if (value != Name)
                {
                    string oldName = Name;
                    EncapsulatedObject.Name = value;

                    // If the new name is not valid, the AM will revert to the old name.
                    // Check if the name was changed and throw an exception if not.
                    if (Name == oldName)
                    {
                        const string errorMessage = "Name is not unique.";
                        throw new COMException(errorMessage);
                    }
                }
            }
        }

        public IRouteElementsInternal PossibleSuccessors
        {
            get
            {
                // Each read builds a new collection from the route's possible next roads. Cast
                // throws an InvalidCastException if any entry is not a RoadConnectionPoint, and
                // ToArray fixes the set at the time of the call.
                return new RouteElementsAutomation(EncapsulatedObject.PossibleNextRoads.Cast<RoadConnectionPoint>().ToArray());
            }
        }

        public RouteDirectionTypeInternal Direction
        {
            get
            {
                switch (EncapsulatedObject.DrivingDirectionOfRoute)
                {
                    case ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.DrivingDirectionTypes.RightHandTraffic:
                        return RouteDirectionTypeInternal.routeDirectionTypeRight;

                    case ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.DrivingDirectionTypes.LeftHandTraffic:
                        return RouteDirectionTypeInternal.routeDirectionTypeLeft;

                    // Any value other than the two traffic sides falls through to the combined
                    // right-and-left type.
                    default:
                        return RouteDirectionTypeInternal.routeDirectionTypeRightAndLeft;
                }
            }
        }

        public bool RemoveLastElement()
        {
            // The index comes from the element collection's count, while the deletion targets the
            // route's section list. With three elements, for example, Count is 3 and
            // SectionsReadOnlyList[2] is deleted; an empty collection returns false without
            // calling Delete.
            int count = routeElements.Count;
            if (count > 0)
            {
                return (EncapsulatedObject.Delete(EncapsulatedObject.SectionsReadOnlyList[count - 1]));
            }
            else return false;
        }

        public IRouteElementsInternal Route
        {
            // Returns the constructor's collection, not a copy, so every caller shares the
            // instance that DisableElement invalidates.
            get { return routeElements; }
        }
        #endregion
    }
}
