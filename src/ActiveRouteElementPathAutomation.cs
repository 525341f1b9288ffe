/*
 * Exposes a route section's selected trajectory path to COM automation, and holds one automation
 * object for the active path and one for the set of available paths. Each explicit interface
 * member re-runs itself on the STA thread through STAInvoker when needed. It then checks IsValid
 * inside an AutomationFlag scope and casts the internal result to its COM interface. Activate sets
 * the section's Path from a path automation, a CheckedTrajectory or a 1-based index, where 0
 * clears it. After any accepted input, Activate invalidates both automation objects and builds
 * fresh ones. DisableElement invalidates both and drops the section.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    #region Namespace directives
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
    using System;
    using System.Runtime.InteropServices;
    #endregion

    /// <summary>
    /// This type is used when one activates a RouteSection path.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAActiveRouteElementPath))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveRouteElementPathAutomation : ValidElement, IMAActiveRouteElementPath, IActiveRouteElementPathInternal
    {
        #region Private Fields
        private readonly STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Its Path is changed by Activate; it is set to null by DisableElement.
        /// </summary>
        private RouteSection encapsulatedObject;

        /// <summary>
        /// Current active element.
        /// </summary>
        private RouteElementPathAutomation routeElementPathAutomation;

        /// <summary>
        /// Collection of all route element path automations.
        /// </summary>
        private RouteElementPathsAutomation routeElementPathsAutomation;
        #endregion

        IMARouteElementPath IMAActiveRouteElementPath.ActiveElement
        {
            get
            {
                // Off the STA thread, the getter is re-entered through the invoker, and that inner
                // call takes the branch below.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IMARouteElementPath>(() => ((IMAActiveRouteElementPath)this).ActiveElement));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    // The internal result is cast to the COM-facing interface before it is
                    // returned.
                    return (IMARouteElementPath)((IActiveRouteElementPathInternal)this).ActiveElement;
                }
            }
        }

        IMARouteElementPaths IMAActiveRouteElementPath.AvailableElements
        {
            get
            {
                // Same marshaling and validity pattern as ActiveElement.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IMARouteElementPaths>(() => ((IMAActiveRouteElementPath)this).AvailableElements));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return (IMARouteElementPaths)((IActiveRouteElementPathInternal)this).AvailableElements;
                }
            }
        }
        /// <summary>
        /// Method to activate a routeSection path.
        /// </summary>
        /// <param name="Item">Should be either a trajectory or RouteElementPathAutomation or an index with integer value.</param>
        IMARouteElementPath IMAActiveRouteElementPath.Activate(object Item)
        {
            // Item is passed through unchanged to the re-entered call on the STA thread.
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(
                    new STAInvoker.STACallWrapper<IMARouteElementPath, object>(((IMAActiveRouteElementPath)this).Activate), Item);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return (IMARouteElementPath)((IActiveRouteElementPathInternal)this).Activate(Item);
            }
        }

        /// <summary>
        /// No null check is made here; both automations are built from value immediately.
        /// </summary>
        public ActiveRouteElementPathAutomation(RouteSection value)
        {
            this.encapsulatedObject = value;
            this.routeElementPathAutomation = new RouteElementPathAutomation(value);
            this.routeElementPathsAutomation = new RouteElementPathsAutomation(value);
        }

        /// <summary>
        /// This method disables the element and sets all objects to null.
        /// </summary>
        protected override void DisableElement()
        {
            // The null checks let disabling proceed even when either automation was never
            // assigned.
            if (this.routeElementPathAutomation != null)
            {
                this.routeElementPathAutomation.IsValid = false;
            }

            if (this.routeElementPathsAutomation != null)
            {
                this.routeElementPathsAutomation.IsValid = false;
            }

            this.encapsulatedObject = null;
        }

        /// <summary>
        /// See interface documentation.
        /// </summary>
        /// <param name="Value">Type supported: <see cref="RouteElementPathAutomation"/>, <see cref="CheckedTrajectory"/>, integer</param>
        // ReSharper disable once SuggestBaseTypeForParameter
        public IRouteElementPathInternal Activate(object Value)
        {
            // Each input form is tested independently. Value.ToString() runs for every input, so a
            // null Value throws NullReferenceException here, and any object whose text parses as
            // an int (for example "2" or boxed 2) is treated as an index. That index handling
            // applies on top of any object match.
            var path = Value as RouteElementPathAutomation;
            var checkedTra = Value as CheckedTrajectory;
            int index = 0;
            bool suc = int.TryParse(Value.ToString(), out index);
            // Input that matches none of the three forms is rejected before anything changes.
            if (path is null && checkedTra is null && suc == false)
            {
                throw new ArgumentException("Invalid parameter!");
            }
            if (path is not null)
            {
                RouteSection rs = ((RouteElementPathAutomation)Value).EncapsulatedObject;
                // Sections are matched by the IDFromName of their end connection point's owner.
                if (rs.EndConnectionPoint.Owner.IDFromName.Equals(this.encapsulatedObject.EndConnectionPoint.Owner.IDFromName) == false)
                {
                    throw new ArgumentException("The owner of the route path in the parameter does not match the target owner!");
                }

                // The selection is copied by position. If the other section's Path is its third
                // trajectory (idx 2), this section gets its own third trajectory. If that Path is
                // not in the list (idx -1), Path is cleared, and a non-CheckedTrajectory entry
                // also yields null.
                int idx = rs.ReadOnlyTrajectories.IndexOf(rs.Path);
                this.encapsulatedObject.Path = idx >= 0 ? this.encapsulatedObject.ReadOnlyTrajectories[idx] as CheckedTrajectory : null;
            }
            if (suc)
            {
                // The index is 1-based: with 3 trajectories, 1 selects entry [0] and 3 selects
                // entry [2]. 0 clears Path, and -1 or 4 throws.
                if (index > 0 && index <= this.encapsulatedObject.ReadOnlyTrajectories.Count)
                {
                    this.encapsulatedObject.Path = this.encapsulatedObject.ReadOnlyTrajectories[index - 1] as CheckedTrajectory;
                }
                else if (index == 0)
                {
                    this.encapsulatedObject.Path = null;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            if (checkedTra is not null)
            {
                // ReSharper disable once PossibleNullReferenceException
                if (((IOwnedElement)checkedTra.Trajectory).Owner.IDFromName.Equals(this.encapsulatedObject.EndConnectionPoint.Owner.IDFromName) == false)
                {
                    throw new ArgumentException("The owner of the trajectory in the parameter does not match the target owner!");
                }

                this.encapsulatedObject.Path = checkedTra;
            }
            // Both automations are replaced even when Path did not actually change, so every
            // earlier reference becomes invalid. The new active-path automation is returned.
            this.routeElementPathAutomation.IsValid = false;
            this.routeElementPathsAutomation.IsValid = false;
            this.routeElementPathAutomation = new RouteElementPathAutomation(this.encapsulatedObject);
            this.routeElementPathsAutomation = new RouteElementPathsAutomation(this.encapsulatedObject);
            return this.routeElementPathAutomation;
        }

        /// <summary>
        /// These accessors return the current objects without the validity check that the explicit
        /// members add.
        /// </summary>
        public IRouteElementPathInternal ActiveElement => this.routeElementPathAutomation;

        public IRouteElementPathsInternal AvailableElements => this.routeElementPathsAutomation;
    }
}
