/*
 * Exposes one noise barrier data object to COM automation clients by wrapping it and forwarding
 * property reads and writes to it. Each member of the COM interface first hands the call to a
 * per-instance STA invoker when one is required, then opens an automation flag scope, checks that
 * the wrapper is still valid and forwards through the matching internal interface to the public
 * properties. Those public properties read or write the wrapped object directly. The numeric
 * setters read the value back and throw when the stored value differs from the requested one.
 * Disabling the element drops the wrapped object reference.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.Shared.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// NoiseBarrier
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMANoiseBarrier))]
    [ComVisible(true)]
    public class NoiseBarrierAutomation : AliasElement, IMANoiseBarrier, INoiseBarrierInternal, IConstantRepititionBasedSceneryInternal, IEnabledBasedSceneryInternal, IBaseAliasElementInternal, ITerminalBasedSceneryInternal
    {
        #region Constructor
        /// <summary>
        /// The base constructor runs before this body, so it receives the argument before the null
        /// check. The field is assigned only once the argument is known to be non-null.
        /// </summary>
        public NoiseBarrierAutomation(ESNoiseBarrier noiseBarrier) : base(noiseBarrier)
        {
            if (noiseBarrier == null)
            {
                throw new ArgumentNullException("noiseBarrier");
            }
            this.encapsulatedObject = noiseBarrier;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The wrapped reference is cleared before the base teardown runs. The public properties
        /// below dereference the field without a null check, while the COM members test IsValid
        /// before they forward anything.
        /// </summary>
        protected override void DisableElement()
        {
            this.encapsulatedObject = null;
            base.DisableElement();
        }
        #endregion

        #region IMANoiseBarrier methods and properties (2)

        #region Constant members
        /// <summary>
        /// Distance of a noise barrier from the road center line.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            // Distance is exposed under this name, but the data-side property it maps to is
            // DistanceToRoad.
            get { return this.encapsulatedObject.DistanceToRoad; }
            set {
                // The value is written first and read back afterwards, so the check below sees
                // whatever the data object actually stored.
                this.encapsulatedObject.DistanceToRoad = value;
                // Suppose the data object clamps a requested 150 to 100: the difference of 50
                // exceeds the MinimalDoubleValue tolerance and the setter throws. The write is not
                // undone, so the data object keeps the stored 100. A NaN request never throws,
                // because every comparison against NaN is false.
                if (Math.Abs(this.encapsulatedObject.DistanceToRoad - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }
        /// <summary>
        /// Longitudinal offset from the start of this road to the start of the generated noise barrier.
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get { return this.encapsulatedObject.InitialOffset; }
            set {
                // This uses the same write-then-verify rule as Distance. The stored InitialOffset
                // stays in place even when the exception is thrown.
                this.encapsulatedObject.InitialOffset = value;
                if (Math.Abs(this.encapsulatedObject.InitialOffset - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }
        /// <summary>
        /// The constant length of each repetition of а noise barrier along the road.
        /// </summary>
        [DataPropertyName("Interval")]
        public double Interval
        {
            get { return this.encapsulatedObject.Interval; }
            set {
                // This uses the same write-then-verify rule as Distance. Any adjustment the data
                // object makes to the repetition length surfaces here as an
                // ArgumentOutOfRangeException.
                this.encapsulatedObject.Interval = value;
                if (Math.Abs(this.encapsulatedObject.Interval - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }
        #endregion

        #region Enabled noise barrier
        /// <summary>
        /// Indicates whether or not a noise barrier is enabled.
        /// </summary>
        /// <value>true if is enabled, otherwise false.</value>
        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get { return this.encapsulatedObject.Enabled; }
            // Enabled has no read-back check. Whatever the data object does with the value is
            // accepted without an exception.
            set { this.encapsulatedObject.Enabled = value; }
        }
        #endregion



        #region Properties

        /// <summary>
        /// Gets or sets the height of the noise barrier.
        /// </summary>
        /// <returns>
        /// Height of the noise barrier.
        /// </returns>
        [DataPropertyName("Height")]
        public double Height
        {
            get
            {
                return this.encapsulatedObject.Height;
            }

            set
            {
                // Height follows the same write-then-verify rule as the other numeric properties,
                // with the same tolerance.
                this.encapsulatedObject.Height = value;
                if (Math.Abs(this.encapsulatedObject.Height - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Height out of range.");
                }
            }
        }

        #region ExtendableLane members

        /// <summary>
        /// Gets or sets the HasEndTerminal.
        /// </summary>
        /// <returns>
        /// The has end terminal.
        /// </returns>
        [DataPropertyName("HasEndTerminal")]
        public bool HasEndTerminal
        {
            get
            {
                return this.encapsulatedObject.HasEndTerminal;
            }
            set
            {
                // The terminal flags are written straight through with no read-back check, unlike
                // the numeric properties.
                this.encapsulatedObject.HasEndTerminal = value;
            }
        }

        /// <summary>
        /// Gets or sets the HasStartTerminal.
        /// </summary>
        /// <returns>
        /// The has start terminal.
        /// </returns>
        [DataPropertyName("HasStartTerminal")]
        public bool HasStartTerminal
        {
            get
            {
                return this.encapsulatedObject.HasStartTerminal;
            }
            set
            {
                this.encapsulatedObject.HasStartTerminal = value;
            }
        }

        /// <summary>
        /// The data-side name is Style, while the exposed name is WallStyleType. The two enums are
        /// translated value by value rather than cast, so their numeric values need not line up.
        /// </summary>
        [DataPropertyName("Style")]
        public WallStyleTypeInternal WallStyleType
        {
            get
            {
                // Only Left and Normal are tested explicitly. Every other WallStyle value reads as
                // Right, including any value beyond the three shown.
                if (this.encapsulatedObject.Style == WallStyle.Left)
                {
                    return WallStyleTypeInternal.Left;
                }
                else if (this.encapsulatedObject.Style == WallStyle.Normal)
                {
                    return WallStyleTypeInternal.Normal;
                }
                return WallStyleTypeInternal.Right;
            }
            set
            {
                // Unlike the getter, the setter maps each of the three known values explicitly. It
                // rejects anything else, such as an undefined integer cast to the enum, and leaves
                // the data object's style unchanged.
                if (value == WallStyleTypeInternal.Left)
                {
                    this.encapsulatedObject.Style = WallStyle.Left;
                }
                else if (value == WallStyleTypeInternal.Normal)
                {
                    this.encapsulatedObject.Style = WallStyle.Normal;
                }
                else if (value == WallStyleTypeInternal.Right)
                {
                    this.encapsulatedObject.Style = WallStyle.Right;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion

        #endregion
        #endregion


        #region IMA  interface methods

        double IMANoiseBarrier.Distance
        {
            get
            {
                // When an invoke is required, the getter re-enters itself through m_STAInvoker and
                // returns what that call yields. The rest of the body then runs only on the path
                // where no invoke is required.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> invokeDelegate = () => ((IMANoiseBarrier)this).Distance;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                // The flag is held in a using block, so it is disposed on every exit. That
                // includes the COMException path and any exception raised by the forwarded
                // property.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The cast to the internal interface routes the read to this class's
                        // public Distance property, which returns the wrapped object's
                        // DistanceToRoad.
                        return ((IConstantRepititionBasedSceneryInternal)this).Distance;
                    }
                    // An invalid wrapper is reported to the COM caller as a COMException rather
                    // than as a default value.
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter marshals the same way: it passes the value to the invoker and
                    // returns without touching the data object on the calling thread.
                    STAInvoker.STACallWrapperVoid<double> invokeDelegate = newValue => ((IMANoiseBarrier)this).Distance = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // The write goes through the internal interface to the public setter. An
                    // ArgumentOutOfRangeException from the read-back check therefore propagates
                    // out of this member after the value has already been stored.
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Distance = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// This follows the same marshal, flag, validity-check and forward sequence as Distance,
        /// forwarding through the enabled-scenery internal interface.
        /// </summary>
        bool IMANoiseBarrier.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> invokeDelegate = () => ((IMANoiseBarrier)this).Enabled;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IEnabledBasedSceneryInternal)this).Enabled;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda assigns through the COM interface again, so the marshalled call
                    // repeats the flag and validity checks on the invoker's side.
                    STAInvoker.STACallWrapperVoid<bool> invokeDelegate = newValue => ((IMANoiseBarrier)this).Enabled = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IEnabledBasedSceneryInternal)this).Enabled = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Both terminal members use the same sequence, forwarding through the terminal internal
        /// interface. Neither has a read-back check.
        /// </summary>
        bool IMANoiseBarrier.HasEndTerminal
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> invokeDelegate = () => ((IMANoiseBarrier)this).HasEndTerminal;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITerminalBasedSceneryInternal)this).HasEndTerminal;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The end-terminal flag is marshalled with its value like the other setters.
                    // No result comes back, so the method returns right after the invoker call.
                    STAInvoker.STACallWrapperVoid<bool> invokeDelegate = newValue => ((IMANoiseBarrier)this).HasEndTerminal = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITerminalBasedSceneryInternal)this).HasEndTerminal = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The start-terminal member mirrors the end-terminal member, differing only in the flag it
        /// forwards.
        /// </summary>
        bool IMANoiseBarrier.HasStartTerminal
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> invokeDelegate = () => ((IMANoiseBarrier)this).HasStartTerminal;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITerminalBasedSceneryInternal)this).HasStartTerminal;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> invokeDelegate = newValue => ((IMANoiseBarrier)this).HasStartTerminal = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ITerminalBasedSceneryInternal)this).HasStartTerminal = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Height is forwarded through the noise barrier internal interface rather than the
        /// repetition interface. The read-back range check in the public setter still applies.
        /// </summary>
        double IMANoiseBarrier.Height
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> invokeDelegate = () => ((IMANoiseBarrier)this).Height;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((INoiseBarrierInternal)this).Height;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> invokeDelegate = newValue => ((IMANoiseBarrier)this).Height = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((INoiseBarrierInternal)this).Height = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Interval uses the same sequence, forwarding through the repetition internal interface.
        /// Its setter can therefore raise the range exception described for the public Interval.
        /// </summary>
        double IMANoiseBarrier.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> invokeDelegate = () => ((IMANoiseBarrier)this).Interval;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Interval;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> invokeDelegate = newValue => ((IMANoiseBarrier)this).Interval = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Interval = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Offset is forwarded through the repetition internal interface and ends in the wrapped
        /// object's InitialOffset.
        /// </summary>
        double IMANoiseBarrier.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> invokeDelegate = () => ((IMANoiseBarrier)this).Offset;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Offset;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> invokeDelegate = newValue => ((IMANoiseBarrier)this).Offset = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Offset = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The invoker wrapper is typed on WallStyleTypeInternal. An undefined enum value passed by
        /// a COM client reaches the public setter and ends in its ArgumentOutOfRangeException.
        /// </summary>
        WallStyleTypeInternal IMANoiseBarrier.WallStyleType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<WallStyleTypeInternal> invokeDelegate = () => ((IMANoiseBarrier)this).WallStyleType;
                    return m_STAInvoker.Call(invokeDelegate);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Reads go through the noise barrier internal interface to the
                        // value-by-value translation in the public WallStyleType getter.
                        return ((INoiseBarrierInternal)this).WallStyleType;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<WallStyleTypeInternal> invokeDelegate = newValue => ((IMANoiseBarrier)this).WallStyleType = newValue;
                    m_STAInvoker.Call(invokeDelegate, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((INoiseBarrierInternal)this).WallStyleType = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Adds a new alias within the parent object (road object).
        /// </summary>
        /// <param name="PropertyName">The invariant name of the property, which is to be selected.</param> 
        /// <returns>true, if the creation was successful.</returns>
        /// <exception cref="UnsupportedOperationException">if properties is not supported.</exception>
        /// <exception cref="COMException">if the invariant name is invalid.</exception>
        /// <exception cref="COMException">if the action fails.</exception>
        bool IMANoiseBarrier.AddAlias(string PropertyName)
        {
            // The method group itself serves as the delegate, so the marshalled call re-enters
            // AddAlias with the same property name and returns its boolean result.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> invokeDelegate = ((IMANoiseBarrier)this).AddAlias;
                return m_STAInvoker.Call(invokeDelegate, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                // Validity is checked before any alias is added. An invalid wrapper reports
                // failure as a COMException rather than returning false.
                if (this.IsValid)
                {
                    // Adding the alias is delegated to the base alias internal interface with the
                    // invariant property name passed unchanged.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }

        #endregion

        #region Private members
        /// <summary>
        /// The noise barrier data.
        /// </summary>
        private ESNoiseBarrier encapsulatedObject;
        /// <summary>
        /// Each wrapper creates its own invoker when it is constructed. Every COM member consults
        /// it before doing anything else.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


        #endregion
    }
}
