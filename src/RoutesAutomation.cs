/*
 * Exposes a list of Route objects as a COM-visible collection of RouteAutomation wrappers. Clients
 * can count it, enumerate it, index it by position or name, and add or remove routes. The wrapper
 * list is built from the source at construction and then mirrored by Routes_CollectionChanged,
 * which inserts, removes, moves, replaces and clears wrappers at the positions each event reports.
 * Add pauses that handler while it adds to the source and appends the wrapper itself. Remove only
 * removes from the source and leaves dropping the wrapper to the handler. The explicit COM members
 * go through the STA invoker when needed, check IsValid and delegate to the public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true), ComDefaultInterface(typeof(IMARoutes)), ClassInterface(ClassInterfaceType.None)]
    public class RoutesAutomation : ValidElement, IMARoutes, IRoutesInternal
    {
        #region fields

        /// <summary>
        /// The source list. Its changes reach the wrapper list through Routes_CollectionChanged,
        /// except for routes added by Add.
        /// </summary>
        ObservableCollectionWithAtLeastOneItem<Route> encapsulatedObject;
        STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Wrapper positions follow the source: the handler applies each change at the event's
        /// indices, and Add appends to both lists.
        /// </summary>
        ObservableCollection<RouteAutomation> routes;
        #endregion

        #region Constructor

        public RoutesAutomation(ObservableCollectionWithAtLeastOneItem<Route> routes)
        {
            if (routes == null)
            {
                throw new System.ArgumentNullException("Routes");
            }
            encapsulatedObject = routes;
            routes.CollectionChanged += Routes_CollectionChanged;
            this.routes = new ObservableCollection<RouteAutomation>();
            foreach (Route route in routes)
            {
                this.routes.Add(new RouteAutomation(route));
            }
        }

        #endregion

        #region methods

        protected override void DisableElement()
        {
            // Every wrapper is marked invalid but stays in routes. The handler is then detached,
            // so later source changes no longer reach this collection.
            foreach (RouteAutomation route in routes)
            {
                route.IsValid = false;
            }
            encapsulatedObject.CollectionChanged -= Routes_CollectionChanged;
            encapsulatedObject = null;
        }

        private void Routes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Wrappers are inserted at consecutive positions starting at NewStartingIndex.
                    // Two routes added at index 3 land at wrapper indices 3 and 4, as in the
                    // source.
                    int index = e.NewStartingIndex;
                    foreach (Route newItem in e.NewItems)
                    {
                        routes.Insert(index, new RouteAutomation(newItem));
                        index = index + 1;
                    }
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Each old item is removed at the same OldStartingIndex because every RemoveAt
                    // shifts the next wrapper into that slot. Removing two routes from index 1
                    // takes out the wrappers at 1 and 2.
                    index = e.OldStartingIndex;
                    foreach (Route oldItem in e.OldItems)
                    {
                        routes[index].IsValid = false;
                        routes.RemoveAt(index);
                    }
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // Mirrors the source move by position, so no wrapper is recreated or
                    // invalidated.
                    routes.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // The wrapper at OldStartingIndex is marked invalid and then replaced by a new
                    // wrapper for NewItems[0].
                    routes[e.OldStartingIndex].IsValid = false;
                    routes[e.OldStartingIndex] = new RouteAutomation((Route)e.NewItems[0]);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Every wrapper is marked invalid before the list is emptied, as in the
                    // removal branch.
                    foreach (RouteAutomation route in routes)
                    {
                        route.IsValid = false;
                    }
                    routes.Clear();
                    break;
            }
        }

        /// <summary>
        /// Adds an Route to the routes.
        /// </summary>
        /// <param name="Name">The name of the Route to add.</param>
        /// <returns>The new Route Automation object.</returns>
        public IRouteInternal Add(string Name)
        {
            // The route is created with only its name set; its other properties keep the defaults
            // Route gives them.
            Route route = new Route { Name = Name };
            RouteAutomation routeAutomation = new RouteAutomation(route);
            if (route is Route route2 && routeAutomation is RouteAutomation routeAutomation2)
            {
                // The handler is detached around the source Add so that it does not insert a
                // second wrapper for the same route. The wrapper built above is appended below
                // instead, keeping both lists the same length.
                encapsulatedObject.CollectionChanged -= Routes_CollectionChanged;
                encapsulatedObject.Add(route2);
                encapsulatedObject.CollectionChanged += Routes_CollectionChanged;
                routes.Add(routeAutomation2);
                return routeAutomation2;
            }
            return null;
        }
        #endregion

        #region Properties

        int IMARoutes.Count
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> uiInvoke = new STAInvoker.STACallWrapper<int>(() => (this as IMARoutes).Count);
                    return this.m_STAInvoker.Call<int>(uiInvoke);
                }
                using (new AutomationFlag(enable: true))
                {
                    if (IsValid)
                    {
                        return ((IRoutesInternal)this).Count;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Returns the number of elements in the collection.
        /// </summary>
        /// <value>The number of elements in the collection</value>
        public int Count
        {
            // The wrapper count, which matches the source count while the handler keeps the two in
            // step.
            get { return routes.Count; }
        }
        #endregion

        #region Public methods

        public IEnumerator GetEnumerator()
        {
            // Enumerates the wrappers in their current order.
            return new GenericEnumeratorWrapper(routes.GetEnumerator());
        }

        IEnumerator IMARoutes.GetEnumerator()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> uiInvoke = new STAInvoker.STACallWrapper<IEnumerator>((this as IMARoutes).GetEnumerator);
                return this.m_STAInvoker.Call<IEnumerator>(uiInvoke);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return ((IRoutesInternal)this).GetEnumerator();
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        IMARoute IMARoutes.Add(String Name)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMARoute, String> uiInvoke = new STAInvoker.STACallWrapper<IMARoute, String>((this as IMARoutes).Add);
                return this.m_STAInvoker.Call<IMARoute, String>(uiInvoke, Name);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return (IMARoute)((IRoutesInternal)this).Add(Name);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Gets the element at the specified index in the collection.
        /// </summary>
        /// <param name="Variable">The index or the name.</param>
        /// <returns>The route automation object.</returns>
        public IRouteInternal Item(object Variable)
        {
            // Lookup tries an int index, then a double index, then a name. Null, other types, or a
            // name that matches nothing end in ArgumentOutOfRangeException.
            if (Variable is int)
            {
                int index = (int)Variable;
                if (index < 0 || index >= routes.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return routes[index];
            }
            if (Variable is double)
            {
                // The cast truncates toward zero, so 1.9 selects index 1, and -0.5 becomes 0 and
                // passes the range check.
                int index = (int)(double)Variable;
                if (index < 0 || index >= routes.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return routes[index];
            }
            if (Variable is string)
            {
                foreach (RouteAutomation route in routes)
                {
                    // Case-sensitive ordinal comparison. When names repeat, the first wrapper in
                    // list order is returned.
                    if (route.Name == (string)Variable)
                    {
                        return route;
                    }
                }
            }
            throw new ArgumentOutOfRangeException();
        }

        IMARoute IMARoutes.Item(object Variable)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMARoute, object> uiInvoke = new STAInvoker.STACallWrapper<IMARoute, object>((this as IMARoutes).Item);
                // Variable is passed on unchanged, so the choice between index and name is made
                // inside the invoked call.
                return this.m_STAInvoker.Call<IMARoute, object>(uiInvoke, Variable);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return (IMARoute)((IRoutesInternal)this).Item(Variable);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Removes the specified route.
        /// </summary>
        /// <param name="Value">The route to remove.</param>
        /// <returns>True, if successful, else false.</returns>
        public bool Remove(Object Value)
        {
            // Any value that is not a RouteAutomation, including null, yields false without
            // touching the source.
            if (Value is RouteAutomation routeAutomation)
            {
                // An invalidated wrapper returns false before the source is searched.
                if (!routeAutomation.IsValid)
                {
                    return false;
                }
                // Only the source is changed here. When it raises its Remove notification,
                // Routes_CollectionChanged invalidates and drops the wrapper at the reported
                // index. The result is whatever the source's Remove reports.
                if (encapsulatedObject.Remove(routeAutomation.EncapsulatedObject))
                {
                    return true;
                }
            }
            return false;
        }

        bool IMARoutes.Remove(Object Value)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> uiInvoke = new STAInvoker.STACallWrapper<bool, object>((this as IMARoutes).Remove);
                // When marshalling is needed, the value goes to the invoked call unchanged and its
                // result is returned as is.
                return this.m_STAInvoker.Call<bool, object>(uiInvoke, Value);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return ((IRoutesInternal)this).Remove(Value);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }
        #endregion

    }
}
