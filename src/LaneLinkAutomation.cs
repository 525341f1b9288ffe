/*
 * Exposes a scenario lane link to COM automation clients. Each IMALaneLink member first asks the
 * shared STAInvoker whether the call came in on the wrong thread. If so, it sends the same member
 * through the invoker and returns that result. Otherwise it opens an AutomationFlag scope, checks
 * IsValid, and forwards to the public ILaneLinkInternal member of the same name, throwing a
 * COMException when the object is invalid. The public members read and change the wrapped link's
 * maneuver mask, converting between the scenario flag enum and the automation enum by name.
 * DisableElement drops the wrapped link and marks the cached road network wrapper invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.Helper;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Automation wrapper for a lane link.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMALaneLink))]
    [ClassInterface(ClassInterfaceType.None)]
    public class LaneLinkAutomation : ValidElement, IMALaneLink, ILaneLinkInternal
    {
        /// <summary>
        /// One invoker per wrapper; its InvokeRequired decides, on every COM call, whether the call
        /// must be re-dispatched before any scenario data is touched.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Lazily created by AssociatedRoadNetworkElement and reused afterwards; DisableElement
        /// also marks it invalid.
        /// </summary>
        private RoadNetworkElementAutomation associatedRoadNetworkElement = null;

        /// <summary>
        /// The explicit IMALaneLink members form the COM-facing surface, and the public members
        /// below hold the actual logic.
        /// </summary>
        AllowedManeuverType[] IMALaneLink.AllowedManeuver
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda reads this same explicit property, so on the invoker's thread it
                    // re-enters this getter with InvokeRequired false and takes the direct path
                    // below.
                    STAInvoker.STACallWrapper<AllowedManeuverType[]> delegateGetAllowedManeuver = new STAInvoker.STACallWrapper<AllowedManeuverType[]>(() => ((IMALaneLink)this).AllowedManeuver);
                    return m_STAInvoker.Call(delegateGetAllowedManeuver);
                }
                // The flag is disposed when the block ends, also when the invalid-object exception
                // is thrown.
                using (new AutomationFlag(true))
                {
                    // Validity is checked inside the flag scope, so a disabled wrapper fails here
                    // before EncapsulatedObject, now null, is dereferenced.
                    if (IsValid)
                        return ((ILaneLinkInternal)this).AllowedManeuver;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Any exception from the public getter, such as an undeterminable owner, passes straight
        /// through to the COM caller.
        /// </summary>
        IRoadNetworkElementInternal IMALaneLink.AssociatedRoadNetworkElement
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IRoadNetworkElementInternal> delegateGetAssociatedRoadNetworkElement = new STAInvoker.STACallWrapper<IRoadNetworkElementInternal>(() => ((IMALaneLink)this).AssociatedRoadNetworkElement);
                    return m_STAInvoker.Call(delegateGetAssociatedRoadNetworkElement);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ILaneLinkInternal)this).AssociatedRoadNetworkElement;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The value comes from the target lane, not from the link's position in any list.
        /// </summary>
        int IMALaneLink.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> delegateGetIndex = new STAInvoker.STACallWrapper<int>(() => ((IMALaneLink)this).Index);
                    return m_STAInvoker.Call(delegateGetIndex);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ILaneLinkInternal)this).Index;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        bool IMALaneLink.AddAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group refers to the explicit member itself, and the five arguments
                // are passed through unchanged, so the re-dispatched call repeats this method on
                // the right thread.
                STAInvoker.STACallWrapper<bool,AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType> delegateMethod = new STAInvoker.STACallWrapper<bool,AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType>(((IMALaneLink)this).AddAllowedManeuver);
                return m_STAInvoker.Call(delegateMethod, AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                    return ((ILaneLinkInternal)this).AddAllowedManeuver(AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
                else
                    throw new COMException("Object is invalid.");
            }
        }

        bool IMALaneLink.RemoveAllAllowedManeuver()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same re-dispatch pattern as above, with no arguments to carry.
                STAInvoker.STACallWrapper<bool> delegateMethod = new STAInvoker.STACallWrapper<bool>(((IMALaneLink)this).RemoveAllAllowedManeuver);
                return m_STAInvoker.Call(delegateMethod);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                    return ((ILaneLinkInternal)this).RemoveAllAllowedManeuver();
                else
                    throw new COMException("Object is invalid.");
            }
        }

        bool IMALaneLink.RemoveAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Mirrors the add path, including passing all five maneuver arguments unchanged.
                STAInvoker.STACallWrapper<bool,AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType> delegateMethod = new STAInvoker.STACallWrapper<bool,AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType>(((IMALaneLink)this).RemoveAllowedManeuver);
                return m_STAInvoker.Call(delegateMethod, AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                    return ((ILaneLinkInternal)this).RemoveAllowedManeuver(AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
                else
                    throw new COMException("Object is invalid.");
            }
        }


        /// <summary>
        /// Gets the reference to the wrapped object instance
        /// </summary>
        internal torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ILaneLink EncapsulatedObject
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaneLinkAutomation"/>
        /// </summary>
        public LaneLinkAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ILaneLink laneLink)
        {
            // Only the link is stored here; the road or junction wrapper is not built until
            // AssociatedRoadNetworkElement is first read.
            this.EncapsulatedObject = laneLink;
        }

        /// <summary>
        /// Performs final cleanup of the object and makes it invalid for further automation access.
        /// </summary>
        protected override void DisableElement()
        {
            // Clearing the reference detaches the wrapper from the scenario data; the guarded COM
            // members then fail on IsValid rather than reaching it.
            this.EncapsulatedObject = null;
            if (associatedRoadNetworkElement != null)
            {
                // The cached road or junction wrapper was handed out through this link, so it is
                // invalidated together with it.
                associatedRoadNetworkElement.IsValid = false;
            }
        }

        /// <summary>
        /// Gets the lane index of the target lane.
        /// </summary>
        public int Index
        {
            get
            {
                // Reads through the target lane on each call; nothing is cached.
                return EncapsulatedObject.TargetLane.LaneIndex;
            }
        }

        /// <summary>
        /// Gets the associated road network element
        /// </summary>		
        public IRoadNetworkElementInternal AssociatedRoadNetworkElement
        {
            get
            {
                if (associatedRoadNetworkElement == null)
                {
                    // Walks two owner levels up from the target lane; any missing step yields null
                    // instead of throwing.
                    var element = this.EncapsulatedObject?.TargetLane?.Owner?.Owner;
                    if (element != null)
                    {
                        // Only Road and Junction owners are recognised; any other owner type
                        // leaves the cache empty.
                        if (element is torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road road)
                            associatedRoadNetworkElement = new RoadAutomation(road);
                        else if (element is torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Junction junction)
                            associatedRoadNetworkElement = new JunctionAutomation(junction);
                    }                    

                    // On failure nothing is cached, so the next read repeats the lookup.
                    if (associatedRoadNetworkElement == null)
                    {
                        throw new ArgumentNullException("The associated road network element could not be determined.");
                    }
                }
                // Repeated reads return the same wrapper instance once it has been created.
                return associatedRoadNetworkElement;
            }
        }

        /// <summary>
        /// Gets all allowed maneuvers of the lane link.
        /// </summary>
        public AllowedManeuverType[] AllowedManeuver
        {
            get
            {
                // The list grows with each set flag. For example, a mask holding the bits of two
                // defined values yields a two-element array.
                var allowedManeuvers = new List<AllowedManeuverType>();
                // Enum.GetValues returns the defined values sorted by their unsigned magnitude,
                // which fixes the order of the returned array.
                foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType value in Enum.GetValues(typeof(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType)))
                {
                    // A value takes part when any of its bits overlap the stored mask; a zero
                    // value such as None never passes this test.
                    if ((EncapsulatedObject.AllowedManeuver & value) != 0)
                    {
                        // Values are mapped by name. If a name has no match in the automation
                        // enum, result keeps its default of zero and is still added.
                        Enum.TryParse(value.ToString(), out AllowedManeuverType result);
                        allowedManeuvers.Add(result);
                    }
                }
                // An empty mask gives an empty array, not null.
                return allowedManeuvers.ToArray();
            }
        }

        /// <summary>
        /// Remove all allowed maneuver
        /// </summary>
        /// <returns>True if the AllowedManeuver is removed.</returns>
        public bool RemoveAllAllowedManeuver()
        {
            // Overwrites the whole mask at once, so the call reports true whatever was set before.
            EncapsulatedObject.AllowedManeuver = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType.None;
            return true;
        }

        /// <summary>
        /// Add one or more allowed maneuver types for movement on the lane.
        /// </summary>
        /// <returns>True if the AllowedManeuver is added.</returns>
        public bool AddAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType3 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType4 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType5 = AllowedManeuverType.None)
        {
            // The first argument is required to be a real maneuver. The others default to None, so
            // callers may pass one to five values, and a leading None returns false without
            // touching the link.
            if (AllowedManeuverType1.Equals(AllowedManeuverType.None))
            {
                return false;
            }

            // If the helper reports that the values cannot be combined, the stored maneuvers stay
            // as they were and false is returned.
            if (FlagEnumHelper.CombineAllowedManeuverTypes(AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5, out var allowedManeuverType))
            {
                // The combined mask is added in one call, and the link's own result is returned as
                // it is.
                return EncapsulatedObject.AddAllowedManeuver(allowedManeuverType);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Remove one or more allowed maneuver types for movement on the lane. 
        /// </summary>
        /// <returns>True if the AllowedManeuver is removed.</returns>
        public bool RemoveAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType3 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType4 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType5 = AllowedManeuverType.None)
        {
            // Same rule as when adding: a leading None returns false and changes nothing.
            if (AllowedManeuverType1.Equals(AllowedManeuverType.None))
            {
                return false;
            }

            // A failed combination returns before the link is touched.
            if (!(FlagEnumHelper.CombineAllowedManeuverTypes(AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5, out var allowedManeuverType)))
            {
                return false;
            }

            // All requested flags are removed in one call, and the link decides the reported
            // result.
            return EncapsulatedObject.RemoveAllowedManeuver(allowedManeuverType);
        }
    }
}
