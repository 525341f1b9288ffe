/*
 * Exposes a guard rail scenery element to COM automation clients by wrapping an ESGuardRail. Each
 * explicit IMAGuardRail member first asks m_STAInvoker whether the call must be handed over. If
 * so, it builds a delegate to that same member by name and runs it again through the invoker.
 * Otherwise it holds an AutomationFlag, checks IsValid and forwards to an internal interface
 * member. The public properties further down then read or write the encapsulated ESGuardRail, and
 * most numeric setters read the value back to check it was stored.
 */
using System;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents a GuardRail object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IMAGuardRail))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class GuardRailAutomation : AliasElement, IMAGuardRail, IGuardRailInternal, IConstantRepititionBasedSceneryInternal, IEnabledBasedSceneryInternal, IBaseAliasElementInternal, ITerminalBasedSceneryInternal
    {
        /// <summary>
        /// Per-instance invoker consulted at the top of every IMAGuardRail member. When
        /// InvokeRequired is true, the member passes a delegate to itself into Call, so the whole
        /// member body runs again through the invoker instead of continuing on the current thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The encapsulated object guardRail.
        /// </summary>
        private ESGuardRail encapsulatedObject;

        #region constructor / finalizer / disable

        /// <summary>
        /// Initializes a new instance of the GuardRailAutomation class.
        /// </summary>
        /// <param name="guardRail">Sets the encapsulated object.</param>
        public GuardRailAutomation(ESGuardRail guardRail)
            : base(guardRail)
        {
            // The base constructor has already received guardRail by this point, so this check
            // only protects this class's own reference. Every property in the internal region
            // dereferences encapsulatedObject without a null check.
            if (guardRail == null)
            {
                throw new ArgumentNullException("guardRail");
            }

            // Kept as the concrete ESGuardRail type because the internal properties need its
            // members, such as DistanceToRoad, InitialOffset, Interval, Height and the terminal
            // values.
            this.encapsulatedObject = guardRail;
        }

        /// <summary>
        /// Performs member disabling.
        /// </summary>
        protected override void DisableElement()
        {
            // The reference is cleared before the base class disables itself. From then on, any
            // internal property called directly would fail with a NullReferenceException. The
            // IMAGuardRail members reach those properties only after IsValid has passed.
            this.encapsulatedObject = null;

            base.DisableElement();
        }

        #endregion

        #region IMAGuardRail interface implementation

        /// <summary>
        /// Every IMAGuardRail member below follows the same three steps: hand the call to the
        /// invoker when required, otherwise raise the automation flag, then either forward to the
        /// internal interface or throw COMException when the object is not valid.
        /// </summary>
        double IMAGuardRail.Distance
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // CreateDelegate binds by name to the explicit interface accessor, whose
                    // metadata name is the interface's full name plus get_ or set_. If the
                    // namespace, interface or property is renamed without updating this string,
                    // the call throws ArgumentException at run time instead of failing at compile
                    // time.
                    var OP_getDistance = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_Distance");
                    // The value comes back from the re-entered getter, which takes the non-invoke
                    // path when it runs through the invoker.
                    return this.m_STAInvoker.Call<double>(OP_getDistance);
                }

                // The using block disposes the flag on both the normal return and the COMException
                // path, so the flag never outlives this call.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Because the class lists IConstantRepititionBasedSceneryInternal in its
                        // own base list, the cast maps to the public Distance property below,
                        // which reads DistanceToRoad.
                        return ((IConstantRepititionBasedSceneryInternal)this).Distance;
                    }
                    else
                    {
                        // An invalid object is reported to COM clients as a COMException rather
                        // than being allowed to reach the data object.
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The setter wrapper has no return type and takes the new value, which Call
                    // passes on to the re-entered set accessor.
                    var OP_setDistance = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_Distance");
                    this.m_STAInvoker.Call<double>(OP_setDistance, value);
                    // Without this return, the assignment would run a second time on the current
                    // thread after the invoker had already applied it.
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Distance = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This member has the same marshal, flag and validity pattern, forwarding to
        /// IEnabledBasedSceneryInternal, which maps to the public Enabled property below.
        /// </summary>
        bool IMAGuardRail.Enabled
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getEnabled = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_Enabled");
                    return this.m_STAInvoker.Call<bool>(OP_getEnabled);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IEnabledBasedSceneryInternal)this).Enabled;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setEnabled = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_Enabled");
                    this.m_STAInvoker.Call<bool>(OP_setEnabled, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IEnabledBasedSceneryInternal)this).Enabled = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This member forwards to ITerminalBasedSceneryInternal. A clients sees only a true or
        /// false value, while the data object holds a number that HasEndTerminal translates.
        /// </summary>
        bool IMAGuardRail.HasEndTerminal
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getHasEndTerminal = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_HasEndTerminal");
                    return this.m_STAInvoker.Call<bool>(OP_getHasEndTerminal);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITerminalBasedSceneryInternal)this).HasEndTerminal;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setHasEndTerminal = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_HasEndTerminal");
                    this.m_STAInvoker.Call<bool>(OP_setHasEndTerminal, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITerminalBasedSceneryInternal)this).HasEndTerminal = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors HasEndTerminal for the start terminal, going through the same invoker, flag
        /// and validity checks.
        /// </summary>
        bool IMAGuardRail.HasStartTerminal
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getHasStartTerminal = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_HasStartTerminal");
                    return this.m_STAInvoker.Call<bool>(OP_getHasStartTerminal);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITerminalBasedSceneryInternal)this).HasStartTerminal;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setHasStartTerminal = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_HasStartTerminal");
                    this.m_STAInvoker.Call<bool>(OP_setHasStartTerminal, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITerminalBasedSceneryInternal)this).HasStartTerminal = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This is the only IMAGuardRail member that forwards to IGuardRailInternal. The others
        /// reach their values through the scenery interfaces or the alias interface.
        /// </summary>
        double IMAGuardRail.Height
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getHeight = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_Height");
                    return this.m_STAInvoker.Call<double>(OP_getHeight);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IGuardRailInternal)this).Height;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setHeigth = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_Height");
                    this.m_STAInvoker.Call<double>(OP_setHeigth, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IGuardRailInternal)this).Height = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Interval is forwarded to IConstantRepititionBasedSceneryInternal, the same interface
        /// that carries Distance and Offset.
        /// </summary>
        double IMAGuardRail.Interval
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getInterval = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_Interval");
                    return this.m_STAInvoker.Call<double>(OP_getInterval);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Interval;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setInterval = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_Interval");
                    this.m_STAInvoker.Call<double>(OP_setInterval, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Interval = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Offset is exposed under this name but is backed by InitialOffset on the data object.
        /// </summary>
        double IMAGuardRail.Offset
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_getOffset = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.get_Offset");
                    return this.m_STAInvoker.Call<double>(OP_getOffset);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Offset;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var OP_setOffset = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.set_Offset");
                    this.m_STAInvoker.Call<double>(OP_setOffset, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Offset = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This is the only method in the automation interface, and it uses a two-type-argument
        /// wrapper to carry the string argument and the bool result across the invoker.
        /// </summary>
        bool IMAGuardRail.AddAlias(string PropertyName)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                var OP_AddAlias = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAGuardRail.AddAlias");
                return this.m_STAInvoker.Call<bool, string>(OP_AddAlias, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // The boolean result of the internal alias call is returned to the COM caller
                    // unchanged.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region IGuardRailInternal interface implementation

        /// <summary>
        /// The attribute string names the data-object property that this member actually reads and
        /// writes, which is DistanceToRoad rather than Distance.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            get
            {
                return this.encapsulatedObject.DistanceToRoad;
            }

            set
            {
                // The value is written first and then read back. If the data object stores
                // something other than the requested value, the mismatch is detected by the
                // comparison that follows.
                this.encapsulatedObject.DistanceToRoad = value;

                // avoid errors because of rounding
                if (Math.Abs(this.encapsulatedObject.DistanceToRoad - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }

        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get
            {
                return this.encapsulatedObject.InitialOffset;
            }

            set
            {
                // This uses the same write-then-verify rule as Distance, checked against
                // InitialOffset.
                this.encapsulatedObject.InitialOffset = value;

                // avoid errors because of rounding
                if (Math.Abs(this.encapsulatedObject.InitialOffset - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }

        [DataPropertyName("Interval")]
        public double Interval
        {
            get
            {
                return this.encapsulatedObject.Interval;
            }

            set
            {
                // This uses the same write-then-verify rule, so an interval that the data object
                // alters by more than the tolerance throws after it has been written.
                this.encapsulatedObject.Interval = value;

                // avoid errors because of rounding
                if (Math.Abs(this.encapsulatedObject.Interval - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }

        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get
            {
                return this.encapsulatedObject.Enabled;
            }

            set
            {
                // Unlike the numeric setters, this one does no read-back check, so whatever the
                // data object does with the flag is accepted silently.
                this.encapsulatedObject.Enabled = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this property carries no DataPropertyName attribute, and it
        /// converts between a numeric terminal value and a bool.
        /// </summary>
        public bool HasEndTerminal
        {
            get
            {
                // Any strictly positive EndTerminal counts as present, and zero or a negative
                // value reads as false. For example, 3.0 reads true and 0.0 reads false.
                return this.encapsulatedObject.EndTerminal > 0d;
            }

            set
            {
                // Only two values are ever written: 5 for true and 0 for false. A round trip of
                // setting true then getting gives 5 > 0, which is true. A previously stored
                // positive value other than 5 is replaced.
                this.encapsulatedObject.EndTerminal = value ? 5d : 0d;
            }
        }

        public bool HasStartTerminal
        {
            get
            {
                // This uses the same rule as HasEndTerminal, applied to StartTerminal.
                return this.encapsulatedObject.StartTerminal > 0d;
            }

            set
            {
                // As with the end terminal, true writes 5 and false writes 0, and there is no
                // read-back check.
                this.encapsulatedObject.StartTerminal = value ? 5d : 0d;
            }
        }

        [DataPropertyName("Height")]
        public double Height
        {
            get
            {
                return this.encapsulatedObject.Height;
            }

            set
            {
                // The new height is stored before the tolerance comparison, so a rejected height
                // can still leave the data object changed.
                this.encapsulatedObject.Height = value;

                // avoid errors because of rounding
                if (Math.Abs(this.encapsulatedObject.Height - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Height out of range.");
                }
            }
        }

        #endregion
    }
}
