/*
 * Wraps a set of route sections as a COM-visible collection of RouteElementAutomation objects that
 * can be looked up by index or road name. One constructor mirrors an observable collection of
 * sections and keeps the wrapper list in step through its CollectionChangedEvent. The other builds
 * a fixed list of sections running from each given connection point to the other connection points
 * of its owner. Wrappers are marked invalid when they are removed, on a reset, and when this
 * collection is disabled. The explicit COM members go through the STA invoker when needed, check
 * IsValid, then delegate to the public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using ConnectionPoint = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ConnectionPoint;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true), ComDefaultInterface(typeof(IMARouteElements)), ClassInterface(ClassInterfaceType.None)]
    public class RouteElementsAutomation : ValidElement, IMARouteElements, IRouteElementsInternal
    {
        //================================================================
        #region fields
        //================================================================
        ReadOnlyObservableCollectionWithPublicEvents<RouteSection> encapsulatedObject;
        /// <summary>
        /// Shared by the explicit COM members to decide whether a call must be re-issued through
        /// the invoker.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// The wrapper list that Count, GetEnumerator and Item read. Event handling keeps it up to
        /// date, so it is not rebuilt on access.
        /// </summary>
        ObservableCollection<RouteElementAutomation> list = new ObservableCollection<RouteElementAutomation>();
        #endregion
        //================================================================
        #region Constructor
        //================================================================
        /// <param name="routeElements">The RouteElements data</param>
        public RouteElementsAutomation(ReadOnlyObservableCollectionWithPublicEvents<RouteSection> routeElements)
        {
            // A null source throws before any event subscription is made.
            if (routeElements == null)
            {
                throw new ArgumentNullException("Routes");
            }
            encapsulatedObject = routeElements;
            // From here on, sections that are added, removed or reset in the source are mirrored
            // into list by RouteElementsOnCollectionChangedEvent.
            encapsulatedObject.CollectionChangedEvent += RouteElementsOnCollectionChangedEvent;
            // The initial wrappers are created in the source's enumeration order.
            foreach (RouteSection route in routeElements)
            {
                RouteElementAutomation routeElementAutomation = new RouteElementAutomation(route);
                list.Add(routeElementAutomation);
            }
        }

        /// <summary>
        /// This constructor leaves encapsulatedObject null and subscribes to no event, so the list
        /// built here is never updated by the handler. DisableElement allows for the null.
        /// </summary>
        public RouteElementsAutomation(RoadConnectionPoint[] roadConnectionPoints)
        {
            if (roadConnectionPoints == null)
            {
                throw new ArgumentNullException("Routes");
            }
            foreach (RoadConnectionPoint item in roadConnectionPoints)
            {
                // Each given point is paired with every other connection point of its owner. Given
                // point A on an owner with points A, B and C, this yields routes A to B and A to
                // C. Given A and B, it also adds B to A and B to C.
                foreach (IConnectionPoint part in item.Owner.ConnectionPointsExtended)
                {
                    // Skips pairing a point with itself.
                    if (item != part)
                    {
                        RouteSection route = new RouteSection(item, part);
                        RouteElementAutomation routeElementAutomation = new RouteElementAutomation(route);
                        list.Add(routeElementAutomation);
                    }
                }
            }
        }

        #endregion
        //================================================================
        #region methods
        //================================================================

        protected override void DisableElement()
        {
            // Wrappers are marked invalid but kept in list, so Count still includes them
            // afterwards.
            foreach (RouteElementAutomation route in list)
            {
                route.IsValid = false;
            }
            // The null check covers the connection-point constructor, which never sets
            // encapsulatedObject or subscribes.
            if (encapsulatedObject != null)
            {
                encapsulatedObject.CollectionChangedEvent -= RouteElementsOnCollectionChangedEvent;
            }
            encapsulatedObject = null;
        }
        #endregion
        //================================================================
        #region Properties
        //================================================================
        public int Count
        {
            get { return list.Count; }
        }
        #endregion
        //================================================================
        #region Public methods
        //================================================================
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A IEnumerator that can be used to iterate through the collection.</returns>
        /// <remarks>Required for MA COM interface implementation</remarks>
        public IEnumerator GetEnumerator()
        {
            // The enumerator runs over the event-maintained list directly, with no rebuild.
            return new GenericEnumeratorWrapper(list.GetEnumerator());
        }
        /// <summary>
        /// Returns a generic object type.
        /// </summary>
        /// <param name="Variable">The element</param>
        /// <returns>The route element automation based on matching name or index</returns>
        /// <remarks>Required for the MA COM interface definition </remarks>
        public IRouteElementInternal Item(object Variable)
        {
            // Lookup tries an int index, then a double index, then a road name. Any other type,
            // null, or a name that matches nothing ends in ArgumentOutOfRangeException.
            if (Variable is int)
            {
                int index = (int)Variable;
                if (index < 0 || index >= list.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return list[index];

            }
            if (Variable is double)
            {
                // The cast truncates toward zero, so 2.7 selects index 2, and -0.5 becomes 0 and
                // passes the range check.
                int index = (int)(double)Variable;
                if (index < 0 || index >= list.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return list[index];
            }
            string text = Variable as string;
            if (text != null)
            {
                // Names are compared with case-sensitive ordinal equality. When names repeat, the
                // first matching wrapper in list order is returned.
                foreach (RouteElementAutomation route in list)
                {
                    if (route.RoadName == text)
                    {
                        return route;
                    }

                }
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Keeps list in step with the source for Add, Remove and Reset. Other actions fall through
        /// the switch and leave list unchanged.
        /// </summary>
        private void RouteElementsOnCollectionChangedEvent(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        foreach (object newItem in e.NewItems)
                        {
                            // New wrappers are appended to the end of list; NewStartingIndex is
                            // not consulted.
                            RouteSection route = newItem as RouteSection;
                            RouteElementAutomation routeElementAutomation = new RouteElementAutomation(route);
                            list.Add(routeElementAutomation);
                        }
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        foreach (object oldItem in e.OldItems)
                        {
                            // The wrapper is found by Equals on the wrapped section, not by
                            // position. If nothing matches, FirstOrDefault gives null, IndexOf
                            // returns -1, and the item is skipped.
                            int index = list.IndexOf(list.FirstOrDefault((RouteElementAutomation item) => item.EncapsulatedObject.Equals(oldItem)));
                            if (index >= 0)
                            {
                                // The wrapper is marked invalid before it leaves list, in the same
                                // order the reset branch uses.
                                list[index].IsValid = false;
                                list.RemoveAt(index);
                            }
                        }
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared.
                    foreach (RouteElementAutomation route in list)
                    {
                        route.IsValid = false;
                    }
                    list.Clear();
                    break;
            }
        }
        #endregion
        #region IMAStaticRouteElements
        int IMARouteElements.Count
        {
            get
            {
                // When marshalling is needed, this same member runs through the invoker and its
                // count is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> uiInvoke = new STAInvoker.STACallWrapper<int>(() => ((IMARouteElements)this).Count);
                    return m_STAInvoker.Call<int>(uiInvoke);
                }
                using (new AutomationFlag(enable: true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementsInternal)this).Count;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A IEnumerator that can be used to iterate through the collection.</returns>
        /// <remarks>For MA COM interface implementation</remarks>
        IEnumerator IMARouteElements.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> uiInvoke = ((IMARouteElements)this).GetEnumerator;
                return m_STAInvoker.Call<IEnumerator>(uiInvoke);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return ((IRouteElementsInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Gets the element at the specified index in the collection.
        /// </summary>
        /// <param name="Variable">The index or the name</param>
        /// <returns>Get the route element automation based on matching name or index</returns>
        /// <remarks>For MA COM interface definition</remarks>
        IMARouteElement IMARouteElements.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Variable is passed on unchanged, so the choice between index and name is made
                // inside the invoked call.
                STAInvoker.STACallWrapper<IMARouteElement, object> uiInvoke = ((IMARouteElements)this).Item;
                return m_STAInvoker.Call<IMARouteElement, object>(uiInvoke, Variable);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    // The internal Item result is cast to the COM interface. A failed lookup
                    // surfaces as the ArgumentOutOfRangeException thrown by Item.
                    return (IMARouteElement)((IRouteElementsInternal)this).Item(Variable);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
}
