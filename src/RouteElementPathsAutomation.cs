/*
 * Exposes the paths through one route section as a COM-visible collection. Entry 0 is a copy of
 * the section with its Path cleared. Each following entry is a copy whose Path is set to one
 * trajectory, so Count is the trajectory count plus one. The wrapper list is rebuilt from the
 * section on every GetEnumerator and internal Item call, so each call hands out new wrapper
 * objects. The explicit COM members go through the STA invoker when it asks for that, then check
 * IsValid and delegate to the internal members.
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
    [ComVisible(true), ComDefaultInterface(typeof(IMARouteElementPaths)), ClassInterface(ClassInterfaceType.None)]
    public class RouteElementPathsAutomation : ValidElement, IMARouteElementPaths, IRouteElementPathsInternal
    {
        //================================================================
        #region fields
        //================================================================
        RouteSection encapsulatedObject;
        /// <summary>
        /// Shared by the three explicit COM members to decide whether a call must be re-issued
        /// through the invoker.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Cache of wrappers that UpdateRouteElementPathList clears and refills, so its contents
        /// are only current right after that call.
        /// </summary>
        ObservableCollection<RouteElementPathAutomation> list = new ObservableCollection<RouteElementPathAutomation>();
        #endregion
        //================================================================
        #region Constructor
        //================================================================
        /// <param name="value">The RouteElementPath data</param>
        public RouteElementPathsAutomation(RouteSection value)
        {
            // Only the reference is kept; no wrapper is built until the collection is enumerated
            // or indexed.
            this.encapsulatedObject = value;
        }

        /// <summary>
        /// Rebuilds list in index order: one path-less entry followed by one entry per trajectory.
        /// With two trajectories the list ends as three wrappers at indices 0, 1 and 2, matching
        /// Count.
        /// </summary>
        private void UpdateRouteElementPathList()
        {
            list.Clear();

            RouteSection routeElementPath = new RouteSection(encapsulatedObject.StartConnectionPoint, encapsulatedObject.EndConnectionPoint);
            // A null Path marks the entry that stands for the section without a chosen trajectory,
            // which always sits at index 0.
            routeElementPath.Path = null;
            list.Add(new RouteElementPathAutomation(routeElementPath));

            for (int i = 0; i < encapsulatedObject.ReadOnlyTrajectories.Count; i++)
            {
                // Each trajectory gets its own new RouteSection, so setting Path on one copy does
                // not change the wrapped section or the other entries.
                routeElementPath = new RouteSection(encapsulatedObject.StartConnectionPoint, encapsulatedObject.EndConnectionPoint);
                routeElementPath.Path = (ICheckedTrajectory)(routeElementPath.ReadOnlyTrajectories[i] as CheckedTrajectory);
                list.Add(new RouteElementPathAutomation(routeElementPath));
            }
        }

        #endregion
        //================================================================
        #region methods
        //================================================================

        protected override void DisableElement()
        {
            // With the reference gone, the internal Count, Item and GetEnumerator would hit a null
            // section; the COM members check IsValid before reaching them.
            encapsulatedObject = null;
        }
        #endregion
        //================================================================
        #region Properties
        //================================================================
        public int Count
        {
            // The extra one counts the path-less entry at index 0, so three trajectories give a
            // Count of 4.
            get { return encapsulatedObject.ReadOnlyTrajectories.Count + 1; }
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
            // The list is refreshed first so the enumeration reflects the trajectories as they are
            // at this call.
            UpdateRouteElementPathList();
            return new GenericEnumeratorWrapper(list.GetEnumerator());
        }
        /// <summary>
        /// Returns a generic object type.
        /// </summary>
        /// <param name="Index">The index</param>
        /// <returns>routeElementPathAutomation, a generic object.</returns>
        /// <remarks>Required for the MA COM interface definition </remarks>
        public IRouteElementPathInternal Item(int Index)
        {
            // The last valid index equals the trajectory count, so with two trajectories index 2
            // passes this check and index 3 throws.
            if (Index > encapsulatedObject.ReadOnlyTrajectories.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The list is rebuilt on each call, so two calls with the same index return different
            // wrapper objects.
            UpdateRouteElementPathList();
            return list[Index];
        }
        #endregion
        #region IMAStaticRouteElementPaths
        int IMARouteElementPaths.Count
        {
            get
            {
                // When the invoker reports that marshalling is needed, this same explicit member
                // is handed to it and its result is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> uiInvoke = new STAInvoker.STACallWrapper<int>(() => ((IMARouteElementPaths)this).Count);
                    return m_STAInvoker.Call<int>(uiInvoke);
                }
                // The AutomationFlag is disposed when the block is left, including when the
                // invalid-object exception is thrown.
                using (new AutomationFlag(enable: true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementPathsInternal)this).Count;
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
        IEnumerator IMARouteElementPaths.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> uiInvoke = ((IMARouteElementPaths)this).GetEnumerator;
                return m_STAInvoker.Call<IEnumerator>(uiInvoke);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    return ((IRouteElementPathsInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Gets the element at the specified index in the collection.
        /// </summary>
        /// <param name="Index">The index of the element. Indexing is 0 based</param>
        /// <returns>routeElementPathAutomation, a generic object.</returns>
        /// <remarks>For MA COM interface definition</remarks>
        IMARouteElementPath IMARouteElementPaths.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMARouteElementPath, int> uiInvoke = ((IMARouteElementPaths)this).Item;
                return m_STAInvoker.Call<IMARouteElementPath, int>(uiInvoke, Index);
            }
            using (new AutomationFlag(enable: true))
            {
                if (IsValid)
                {
                    // The internal member returns a RouteElementPathAutomation from the rebuilt
                    // list, which is cast here to the COM interface type.
                    return (IMARouteElementPath)((IRouteElementPathsInternal)this).Item(Index);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
}
