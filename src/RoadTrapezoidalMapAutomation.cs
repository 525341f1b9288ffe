/*
 * Exposes a road trapezoidal height map to COM clients through IMATrapezoidalMap, on top of the
 * generic TrapezoidalMapAutomation<RoadMapPoint> base. Every explicit interface member follows the
 * same three steps. If the STAInvoker reports that the call must be marshalled, the member hands
 * itself to the invoker and returns that result. Otherwise it opens an AutomationFlag scope,
 * checks IsValid, and forwards to one of the internal interfaces (ITrapezoidalMapInternal,
 * IRoadSurfaceMapInternal or IBaseAliasElementInternal), throwing a COMException when the object
 * is invalid. A reference point wrapper is built once in the constructor and is invalidated
 * together with this object in DisableElement.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object only through the interfaces it implements, with IMATrapezoidalMap as the default one.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMATrapezoidalMap))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RoadTrapezoidalMapAutomation : TrapezoidalMapAutomation<RoadMapPoint>, IMATrapezoidalMap, IRoadSurfaceMapInternal
    {
        /// <summary>
        /// Wrapper around the map's start point, created once per instance. The public
        /// ReferencePoint property returns this same instance, and DisableElement invalidates it
        /// along with this object.
        /// </summary>
        private RoadReferencePointAutomation roadReferencePointAutomation;

        /// <summary>
        /// Each instance owns its own invoker. Every accessor asks it whether the current call has
        /// to be marshalled before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Constructor & DisableElement
        /// <summary>
        /// The map is passed to the base class first, and the reference point wrapper is built
        /// after that.
        /// </summary>
        public RoadTrapezoidalMapAutomation(TrapezoidHeightMap<RoadMapPoint> map): base(map)
        {
            // The explicit cast requires the given TrapezoidHeightMap to also be a
            // Map<RoadMapPoint>, because StartPoint is read through that type. If it is not,
            // construction fails with InvalidCastException.
            this.roadReferencePointAutomation = new RoadReferencePointAutomation(((Map<RoadMapPoint>)map).StartPoint);
        }

        /// <summary>
        /// Invalidates the reference point wrapper before the base class disables this element. Any
        /// IMARoadReferencePointBasic reference a client obtained earlier is therefore marked
        /// invalid as well.
        /// </summary>
        protected override void DisableElement()
        {
            this.roadReferencePointAutomation.IsValid = false;
            base.DisableElement();
        }
        #endregion

        #region Public Properties
        double IMATrapezoidalMap.Angle
        {
            get
            {
                // Delegate.CreateDelegate binds to this same explicit accessor by its metadata
                // name, which for an explicit interface implementation is the fully qualified
                // interface name plus get_ or set_ and the member name. The invoker then runs that
                // accessor, which repeats the check. If the interface is renamed or moved to
                // another namespace, this string no longer matches and CreateDelegate throws
                // ArgumentException at call time rather than at compile time.
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Angle")); }
                // The using block keeps the flag active for the whole read and disposes it even
                // when the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The value comes from the internal trapezoidal map interface. This
                        // wrapper adds only thread marshalling, the validity check and the flag
                        // scope.
                        return ((ITrapezoidalMapInternal)this).Angle;
                    }

                    // COMException built from just a message carries the generic E_FAIL HRESULT,
                    // so COM callers see a failed call rather than a default value.
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // The setter uses the void wrapper and passes value as the delegate argument. The
                // early return is needed so the assignment below is not run a second time on the
                // calling thread.
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Angle"), value); return; }
                using (new AutomationFlag(true))
                {
                    // The assignment happens only on a valid object. The value is passed on
                    // unchecked, so any range rules are left to the internal implementation.
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).Angle = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        double IMATrapezoidalMap.Distance
        {
            get
            {
                // Same marshalling pattern as Angle, bound by name to get_Distance.
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Distance")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).Distance;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Distance"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).Distance = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Height has a setter here, while HeightReached below is read-only, so the two may differ.
        /// </summary>
        double IMATrapezoidalMap.Height
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Height")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).Height;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Height"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).Height = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only for COM clients. There is no setter, so no set_HeightReached delegate is ever
        /// created.
        /// </summary>
        double IMATrapezoidalMap.HeightReached
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_HeightReached")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).HeightReached;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Length follows the same get and set pattern, forwarding to ITrapezoidalMapInternal.
        /// </summary>
        double IMATrapezoidalMap.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Length")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).Length;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Length"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).Length = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only count. Nothing here compares it with ProfileCount; any such limit is left to
        /// the internal implementation.
        /// </summary>
        int IMATrapezoidalMap.MaxProfileCount
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_MaxProfileCount")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).MaxProfileCount;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Name is forwarded through IRoadSurfaceMapInternal rather than ITrapezoidalMapInternal,
        /// unlike the geometric properties.
        /// </summary>
        string IMATrapezoidalMap.Name
        {
            get 
            { 
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Name")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IRoadSurfaceMapInternal)this).Name;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set 
            {
                // The string value, including null, is handed to the invoker and then to the
                // internal Name setter without any check.
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Name"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IRoadSurfaceMapInternal)this).Name = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// ProfileCount can be written, while MaxProfileCount above is read-only.
        /// </summary>
        int IMATrapezoidalMap.ProfileCount
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_ProfileCount")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).ProfileCount;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // The int is passed through as is; zero or negative counts are not rejected in
                // this wrapper.
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_ProfileCount"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).ProfileCount = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        double IMATrapezoidalMap.ProfileLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_ProfileLength")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).ProfileLength;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_ProfileLength"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).ProfileLength = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Non-COM property that returns the wrapper field directly, with no STA check, flag scope
        /// or validity check. That is why it can still be read after DisableElement.
        /// </summary>
        public IRoadReferencePointBasicInternal ReferencePoint
        {
            get { return this.roadReferencePointAutomation; }
        }

        /// <summary>
        /// COM view of the reference point, reached through IRoadSurfaceMapInternal and guarded
        /// like the other members.
        /// </summary>
        IMARoadReferencePointBasic IMATrapezoidalMap.ReferencePoint
        {
            get 
            { 
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<IMARoadReferencePointBasic>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMARoadReferencePointBasic>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_ReferencePoint")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The cast assumes the internal reference point object also implements
                        // IMARoadReferencePointBasic. If it does not, the getter throws
                        // InvalidCastException instead of returning.
                        return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Read-only enum value describing the surface kind, taken from the internal trapezoidal
        /// map interface.
        /// </summary>
        HeightBasedSurfaceTypes IMATrapezoidalMap.Type
        {
            get 
            { 
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<HeightBasedSurfaceTypes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<HeightBasedSurfaceTypes>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Type")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).Type;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        double IMATrapezoidalMap.Width
        {
            get
            {
                // Width follows the same marshalled, flagged and validity-checked get and set
                // pattern as Distance.
                if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.get_Width")); }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITrapezoidalMapInternal)this).Width;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired) { m_STAInvoker.Call((STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.set_Width"), value); return; }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITrapezoidalMapInternal)this).Width = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion

        #region COM Interface Methods
        /// <summary>
        /// Forwards a property name to the alias support of the base element and returns its
        /// boolean result unchanged.
        /// </summary>
        bool IMATrapezoidalMap.AddAlias(string PropertyName)
        {
            // Uses the two-parameter wrapper so that PropertyName travels with the marshalled call
            // as its argument. The result of the re-invoked method is returned directly to the
            // caller.
            if (m_STAInvoker.InvokeRequired) { return m_STAInvoker.Call((STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATrapezoidalMap.AddAlias"), PropertyName); }
            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // Alias handling is reached through IBaseAliasElementInternal. The meaning of
                    // the returned bool for a duplicate or unknown name is decided there.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }

                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
}
