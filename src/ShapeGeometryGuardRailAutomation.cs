/*
 * Exposes a guard rail's geometry to COM automation clients as a thin wrapper around the road data
 * object held in EncapsulatedObject. The public properties read and write that object directly.
 * Each numeric setter reads the stored value back and throws ArgumentOutOfRangeException when it
 * differs from the requested value by more than the general minimal double value. The
 * IMAShapeGeometryGuardRail members are the COM entry points. Each one first checks
 * m_STAInvoker.InvokeRequired and, if it is set, hands a wrapper of itself to the invoker;
 * otherwise it holds an AutomationFlag, checks IsValid and forwards to the
 * IShapeGeometryGuardRailInternal or IBaseAliasElementInternal view of this object.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// This API element contains the geometry properties of a guard rail.
    /// It is of type ShapeGeometry.GuardRail
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAShapeGeometryGuardRail))]
    public class ShapeGeometryGuardRailAutomation : ShapeGeometryBase, IMAShapeGeometryGuardRail, IShapeGeometryGuardRailInternal, IBaseAliasElementInternal
    {
        #region Variables

        /// <summary>
        /// Per-instance invoker consulted by every IMAShapeGeometryGuardRail member; its
        /// InvokeRequired value decides whether a call is marshalled through Call or runs directly
        /// on the current thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Constructor
        /// <summary>
        /// Public constructor for creating a ShapeGeometryGuardRailAutomation object
        /// </summary>
        public ShapeGeometryGuardRailAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ContinuousObject value)
            : base(value){}

        #endregion

        #region Public Properties


		#region public bool FlipOrientation

        /// <summary>
        /// Defines whether the front and back side of the guard rail are flipped (i.e. the front side is facing the road). This can occur if the height is negative, e.g. for armco crash barriers.
        /// </summary>
		public bool FlipOrientation
		{
			// Passes straight through to FlipFront with no read-back check, so unlike the numeric
			// setters it never throws ArgumentOutOfRangeException for a value the data object did
			// not keep.
			get{return EncapsulatedObject.FlipFront;}			set{EncapsulatedObject.FlipFront = value;}
		}
		#endregion
		#region public double InitialOffset
        /// <summary>
        /// Defines the initial offset from the reference geometry to the lateral center of the guardrail.
        /// </summary>
		[DataPropertyName("InitialOffset")]
		public double InitialOffset
		{
			// The cast requires EncapsulatedObject to be an OffsetBasedShapeObject at run time;
			// any other ContinuousObject given to the constructor makes both accessors throw
			// InvalidCastException.
			get{return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.OffsetBasedShapeObject)EncapsulatedObject).InitialOffset;}
			// Writes first and then compares the value the data object kept with the requested
			// one; the exception comes after the write, so if the data object adjusted the value,
			// the adjusted value stays stored.
			set
			{
				((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.OffsetBasedShapeObject)EncapsulatedObject).InitialOffset = value;
				// Tolerance check: if 5.0 is requested and 3.0 is stored, the difference of 2.0
				// exceeds MinimalDoubleValue and the setter throws, while a difference at or below
				// that setting counts as accepted.
				if(Math.Abs(((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.OffsetBasedShapeObject)EncapsulatedObject).InitialOffset - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
		#region public double Interval
        /// <summary>
        /// Defines the interval between individual guardrail segments.
        /// </summary>
        [DataPropertyName("Interval")]
		public double Interval
		{
			get{return EncapsulatedObject.Interval;}
			// Same write-then-verify pattern as InitialOffset, applied to the interval on the
			// encapsulated object.
			set
			{
				EncapsulatedObject.Interval = value;
				// The read-back detects values the data object refused or altered; the exception
				// carries no message or parameter name.
				if(Math.Abs(EncapsulatedObject.Interval - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
		#region public double Height
        /// <summary>
        /// Defines the height of the guard rail.
        /// </summary>
		[DataPropertyName("Height")]
		public double Height
		{
			get{return EncapsulatedObject.Height;}
			// This setter has no sign check of its own, so whether a negative height is kept
			// depends on the data object, and only a read-back mismatch throws.
			set
			{
				EncapsulatedObject.Height = value;
				if(Math.Abs(EncapsulatedObject.Height - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
		#region public double Width
        /// <summary>
        /// Read-only: Defines the width of a single line of the guardrail. This value is used for the shape placement. If the width is twice the height, the guardrail will slope down to the road in the lateral direction, like an armco crash barrier. Otherwise the guardrail is vertically oriented.
        /// </summary>
		[DataPropertyName("Width")]
		public double Width
		{
			// Getter only, so the width can be read but not set through this class.
			get{return EncapsulatedObject.Width;}
		}
		#endregion
		#region public double StartTerminal
        /// <summary>
        /// Defines the longitudinal extension of the start terminal of the guard rail.
        /// </summary>
		[DataPropertyName("StartTerminal")]
		public double StartTerminal
		{
			get{return EncapsulatedObject.StartTerminal;}
			// Terminal lengths follow the same write-then-verify rule, so a rejected length throws
			// only after the data object has already been written to.
			set
			{
				EncapsulatedObject.StartTerminal = value;
				if(Math.Abs(EncapsulatedObject.StartTerminal - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
		#region public double EndTerminal
        /// <summary>
        /// Defines the longitudinal extension of the end terminal of the guard rail.
        /// </summary>
		[DataPropertyName("EndTerminal")]
		public double EndTerminal
		{
			get{return EncapsulatedObject.EndTerminal;}
			// Same rule as StartTerminal: write, read back, and throw when the values differ by
			// more than the tolerance.
			set
			{
				EncapsulatedObject.EndTerminal = value;
				if(Math.Abs(EncapsulatedObject.EndTerminal - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion

        /// <summary>
        /// COM-facing EndTerminal forwards to the IShapeGeometryGuardRailInternal view rather than
        /// touching EncapsulatedObject itself, so the thread and validity checks run before any
        /// data access.
        /// </summary>
        double IMAShapeGeometryGuardRail.EndTerminal
        {
            get
            {
                // When the invoker reports InvokeRequired, nothing is read here; the lambda
                // re-enters this same member through the invoker. That relies on InvokeRequired
                // being false where the invoker runs it, or the call would be wrapped again.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).EndTerminal);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    // The flag is created with true for the duration of the access and is disposed
                    // on every exit from this block, including the return and the throw below.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        // An invalid object yields no value; the caller gets a COMException
                        // instead.
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).EndTerminal;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            // Mirrors the getter, except that the value is passed to the invoker as an argument
            // rather than captured by the lambda, and the direct branch hands it to the internal
            // view unchanged.
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryGuardRail)this).EndTerminal = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).EndTerminal = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same dispatch pattern as EndTerminal, carrying a Boolean through the wrappers.
        /// </summary>
        bool IMAShapeGeometryGuardRail.FlipOrientation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Boolean> lSTACall = new STACallWrapper<System.Boolean>(() => ((IMAShapeGeometryGuardRail)this).FlipOrientation);
                    return m_STAInvoker.Call<System.Boolean>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).FlipOrientation;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            // Validity is checked again on every write, not cached from an earlier read.
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Boolean> lSTACall = new STACallWrapperVoid<System.Boolean>(v => ((IMAShapeGeometryGuardRail)this).FlipOrientation = v);
                    m_STAInvoker.Call<System.Boolean>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).FlipOrientation = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same dispatch pattern for Height; each call repeats the invoker and IsValid checks.
        /// </summary>
        double IMAShapeGeometryGuardRail.Height
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).Height);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).Height;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryGuardRail)this).Height = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).Height = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// InitialOffset via COM; both directions go through the internal view, so the offset-based
        /// cast and the read-back check apply only if that view uses the public property.
        /// </summary>
        double IMAShapeGeometryGuardRail.InitialOffset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).InitialOffset);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).InitialOffset;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryGuardRail)this).InitialOffset = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).InitialOffset = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Interval follows the same get and set dispatch as the other numeric members.
        /// </summary>
        double IMAShapeGeometryGuardRail.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).Interval);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).Interval;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryGuardRail)this).Interval = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).Interval = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// StartTerminal follows the same dispatch; the thread check always comes before the
        /// validity check.
        /// </summary>
        double IMAShapeGeometryGuardRail.StartTerminal
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).StartTerminal);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).StartTerminal;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryGuardRail)this).StartTerminal = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryGuardRailInternal)this).StartTerminal = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Type has a getter only, read from the internal view; COM clients cannot change the
        /// geometry type through this member.
        /// </summary>
        torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal IMAShapeGeometryGuardRail.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal> lSTACall = new STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal>(() => ((IMAShapeGeometryGuardRail)this).Type);
                    return m_STAInvoker.Call<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).Type;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Width is get-only through COM as well, matching the getter-only public Width.
        /// </summary>
        double IMAShapeGeometryGuardRail.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryGuardRail)this).Width);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryGuardRailInternal)this).Width;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the property accessors, the marshalling wrapper is built from a method group
        /// rather than a lambda, and PropertyName goes to the invoker as the argument.
        /// </summary>
        bool IMAShapeGeometryGuardRail.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STACallWrapper<System.Boolean, System.String> lSTACall = new STACallWrapper<System.Boolean, System.String>(((IMAShapeGeometryGuardRail)this).AddAlias);
                return m_STAInvoker.Call<System.Boolean, System.String>(lSTACall, PropertyName);
            }
            else
            {
                // The direct branch forwards PropertyName unchanged to
                // IBaseAliasElementInternal.AddAlias and returns its Boolean result.
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    // The invalid-object check also guards alias registration, so nothing is
                    // forwarded for an invalid object.
                    COMException ex = new COMException("Object is invalid.");
                    throw ex;
                }
            }
        }
		#endregion
    }
}
