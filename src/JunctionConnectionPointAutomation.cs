/*
 * Exposes a junction connection point and its reference point to COM clients by wrapping scenario
 * road data objects. Each COM member first checks m_STAInvoker.InvokeRequired and, if it is set,
 * re-enters itself through STAInvoker.Call. Otherwise it opens an AutomationFlag scope and checks
 * IsValid. It then forwards to the matching internal member or throws a COMException.
 * JunctionConnectionPointAutomation owns one JunctionConnectionPointReferencePointAutomation built
 * from the connection point's RelativePosition. It invalidates that reference point in
 * DisableElement, and the reference point's own COM members then refuse calls. The reference
 * point's Z, HeightSlope and LateralSlope setters read the value back after writing and throw if
 * the stored value differs.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
#pragma warning disable 1591
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMAJunctionConnnectionPoint))]
	[ComVisible(true)]
	public partial class JunctionConnectionPointAutomation : 
		ConnectionPointAutomation, 
		IMAJunctionConnnectionPoint
	{
		
		/// <summary>
		/// Per-instance invoker whose InvokeRequired decides whether a COM call must be routed
		/// through Call before it touches the wrapped data.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();
		/// <summary>
		/// Every COM member of this class follows one pattern: route through the invoker if needed,
		/// then forward to the internal implementation inside an AutomationFlag scope, but only
		/// while IsValid holds.
		/// </summary>
		IConnectionPointInternal IMAJunctionConnnectionPoint.CounterPart
		{
			get
			{
				// The wrapper calls this same explicit member again, so when Call runs it where
				// InvokeRequired is false, the lower path executes and its result is passed back
				// to the original caller.
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<IConnectionPointInternal> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<IConnectionPointInternal>(() => ((IMAJunctionConnnectionPoint)this).CounterPart);
					return this.m_STAInvoker.Call<IConnectionPointInternal>(xinvoker);
				}
				// The flag scope spans both the IsValid check and the forwarded call, and it is
				// disposed even when the COMException below is thrown.
				using (new AutomationFlag(true))
				{
					// An invalid object reports a COMException to the client instead of forwarding
					// to a connection point that may already have been released.
					if (this.IsValid == true)
					{
						return ((IConnectionPointInternal)this).CounterPart;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Same routing and validity pattern, forwarding the internal consistency result unchanged.
		/// </summary>
		bool IMAJunctionConnnectionPoint.IsConsistent
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<bool> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<bool>(() => ((IMAJunctionConnnectionPoint)this).IsConsistent);
					return this.m_STAInvoker.Call<bool>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return ((IConnectionPointInternal)this).IsConsistent;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the owner exactly as the internal implementation reports it, without wrapping it
		/// further.
		/// </summary>
		IRoadNetworkElementInternal IMAJunctionConnnectionPoint.Owner
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<IRoadNetworkElementInternal> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<IRoadNetworkElementInternal>(() => ((IMAJunctionConnnectionPoint)this).Owner);
					return this.m_STAInvoker.Call<IRoadNetworkElementInternal>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return ((IConnectionPointInternal)this).Owner;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// The cast succeeds because Position returns referencePoint, which implements both this
		/// COM interface and the internal one. Every call yields the same reference point instance
		/// for as long as this object lives.
		/// </summary>
		IMAJunctionReferencePointConnectionPoint IMAJunctionConnnectionPoint.Position
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<IMAJunctionReferencePointConnectionPoint> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<IMAJunctionReferencePointConnectionPoint>(() => ((IMAJunctionConnnectionPoint)this).Position);
					return this.m_STAInvoker.Call<IMAJunctionReferencePointConnectionPoint>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return ((IMAJunctionReferencePointConnectionPoint)(((IJunctionConnectionPointInternal)this).Position));
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Void members use STACallWrapperVoid, which has no result to hand back.
		/// </summary>
		void IMAJunctionConnnectionPoint.AdaptProperties()
		{
			if ((this.m_STAInvoker.InvokeRequired == true))
			{
				 STAInvoker.STACallWrapperVoid xinvoker = null;
				xinvoker = new STAInvoker.STACallWrapperVoid(((IMAJunctionConnnectionPoint)this).AdaptProperties);
				this.m_STAInvoker.Call(xinvoker);
				// Returning here keeps the body from running a second time on the calling thread
				// after Call has already executed it.
				return;
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid == true)
				{
					((IConnectionPointInternal)this).AdaptProperties();
				}
				else
				{
					 COMException e = null;
					throw e = new COMException("Object is invalid.");
				}
			}
		}
		
		/// <summary>
		/// Same void pattern as AdaptProperties, forwarding Disconnect to the internal
		/// implementation.
		/// </summary>
		void IMAJunctionConnnectionPoint.Disconnect()
		{
			if ((this.m_STAInvoker.InvokeRequired == true))
			{
				 STAInvoker.STACallWrapperVoid xinvoker = null;
				xinvoker = new STAInvoker.STACallWrapperVoid(((IMAJunctionConnnectionPoint)this).Disconnect);
				this.m_STAInvoker.Call(xinvoker);
				return;
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid == true)
				{
					((IConnectionPointInternal)this).Disconnect();
				}
				else
				{
					 COMException e = null;
					throw e = new COMException("Object is invalid.");
				}
			}
		}
		
		/// <summary>
		/// Variable is handed to Call as an argument rather than captured, and it reaches the
		/// internal ModifyAndConnect untouched as a plain Object. The bool result is returned as
		/// is.
		/// </summary>
		bool IMAJunctionConnnectionPoint.ModifyAndConnect(Object Variable)
		{
			if ((this.m_STAInvoker.InvokeRequired == true))
			{
				 STAInvoker.STACallWrapper<bool,Object> xinvoker = null;
				xinvoker = new STAInvoker.STACallWrapper<bool,Object>(((IMAJunctionConnnectionPoint)this).ModifyAndConnect);
				return this.m_STAInvoker.Call<bool,Object>(xinvoker, Variable);
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid == true)
				{
					return ((IConnectionPointInternal)this).ModifyAndConnect(Variable);
				}
				else
				{
					 COMException e = null;
					throw e = new COMException("Object is invalid.");
				}
			}
		}
		
		/// <summary>
		/// Mirrors ModifyAndConnect, forwarding the same untyped argument to the internal
		/// MoveAndConnect.
		/// </summary>
		bool IMAJunctionConnnectionPoint.MoveAndConnect(Object Variable)
		{
			if ((this.m_STAInvoker.InvokeRequired == true))
			{
				 STAInvoker.STACallWrapper<bool,Object> xinvoker = null;
				xinvoker = new STAInvoker.STACallWrapper<bool,Object>(((IMAJunctionConnnectionPoint)this).MoveAndConnect);
				return this.m_STAInvoker.Call<bool,Object>(xinvoker, Variable);
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid == true)
				{
					return ((IConnectionPointInternal)this).MoveAndConnect(Variable);
				}
				else
				{
					 COMException e = null;
					throw e = new COMException("Object is invalid.");
				}
			}
		}
	}
}
#pragma warning restore 1591
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMAJunctionReferencePointConnectionPoint))]
	[ComVisible(true)]
	public partial class JunctionConnectionPointReferencePointAutomation : 
		IMAJunctionReferencePointConnectionPoint
	{
		
		/// <summary>
		/// Separate invoker for the reference point, used the same way as in the connection point
		/// class.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();
		/// <summary>
		/// The getter reads this.AngleZ, which binds to the public property rather than this
		/// explicit member, so it does not recurse.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.AngleZ
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).AngleZ);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.AngleZ;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			// The setter passes value to Call as an argument. The lambda assigns through the COM
			// interface, so it re-enters this setter once InvokeRequired is false.
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).AngleZ = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.AngleZ = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Forwards to the public HeightSlope, whose setter can throw ArgumentOutOfRangeException
		/// after its read-back check.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.HeightSlope
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).HeightSlope);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.HeightSlope;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).HeightSlope = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.HeightSlope = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Forwards to the public LateralSlope, which carries the same read-back check as
		/// HeightSlope.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.LateralSlope
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).LateralSlope);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.LateralSlope;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).LateralSlope = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.LateralSlope = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Forwards to the public X, whose setter writes through with no read-back check.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.X
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).X);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.X;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).X = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.X = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Same as X: the public Y setter performs no check.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.Y
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).Y);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.Y;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).Y = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.Y = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
		
		/// <summary>
		/// Forwards to the public Z, whose setter throws ArgumentOutOfRangeException if the stored
		/// value does not match what was written.
		/// </summary>
		double IMAJunctionReferencePointConnectionPoint.Z
		{
			get
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapper<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionReferencePointConnectionPoint)this).Z);
					return this.m_STAInvoker.Call<double>(xinvoker);
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						return this.Z;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if ((this.m_STAInvoker.InvokeRequired == true))
				{
					 STAInvoker.STACallWrapperVoid<double> xinvoker = null;
					xinvoker = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionReferencePointConnectionPoint)this).Z = v);
					this.m_STAInvoker.Call<double>(xinvoker, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid == true)
					{
						this.Z = value;
					}
					else
					{
						 COMException e = null;
						throw e = new COMException("Object is invalid.");
					}
				}
			}
		}
	}
}
#pragma warning restore 1591
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	public partial class JunctionConnectionPointAutomation : 
		ConnectionPointAutomation, 
		IMAJunctionConnnectionPoint, 
		IJunctionConnectionPointInternal
	{
		
		/// <summary>
		/// Wrapped scenario connection point, set in the constructor and cleared in DisableElement.
		/// </summary>
		private IJunctionConnectionPointExtended encapsulatedObject;
		
		/// <summary>
		/// Created once in the constructor and returned by Position for the whole lifetime of this
		/// object.
		/// </summary>
		private JunctionConnectionPointReferencePointAutomation referencePoint;
		
		/// <summary>
		/// The base constructor receives connectionPoint before the null check below runs, so that
		/// check only guards this class's own fields.
		/// </summary>
		public JunctionConnectionPointAutomation(IJunctionConnectionPointExtended connectionPoint, RoadNetworkElementAutomation owner) : 
				base(connectionPoint, owner)
		{
			if ((connectionPoint == null))
			{
				 ArgumentNullException e = null;
				throw e = new ArgumentNullException("ConnectionPoint");
			}
			this.encapsulatedObject = connectionPoint;
			// RelativePosition must implement IJunctionConnectionPointPosition, or the explicit
			// cast throws InvalidCastException. If it is null, the reference point constructor
			// throws ArgumentNullException.
			this.referencePoint = new JunctionConnectionPointReferencePointAutomation(((IJunctionConnectionPointPosition)(connectionPoint.RelativePosition)));
		}
		
		/// <summary>
		/// The reference point is invalidated first, so its COM members stop forwarding before this
		/// object drops its wrapped connection point and the base class disables itself.
		/// </summary>
		protected override void DisableElement()
		{
			this.referencePoint.IsValid = false;
			this.encapsulatedObject = null;
			base.DisableElement();
		}
		
		/// <summary>
		/// Internal-facing view of the same reference point that the COM Position member casts and
		/// returns.
		/// </summary>
		public IJunctionReferencePointConnectionPointInternal Position
		{
			get
			{
				return this.referencePoint;
			}
		}
	}
}
#pragma warning restore 1591
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	public partial class JunctionConnectionPointReferencePointAutomation : 
		ValidElement, 
		IMAJunctionReferencePointConnectionPoint, 
		IJunctionReferencePointConnectionPointInternal, 
		IJunctionReferencePointBasicInternal, 
		IReferencePointXBasedInternal, 
		IReferencePointYBasedInternal, 
		IReferencePointAngleZBasedInternal
	{
		
		/// <summary>
		/// Scenario position whose values all six public properties read and write directly.
		/// </summary>
		private IJunctionConnectionPointPosition encapsulatedObject;
/// <summary>
/// Initializes a new instance of the JunctionConnectionPointReferencePointAutomation class.
/// </summary>
/// <param name="value">The Scenario Road Data junction connection point position</param> 
		public JunctionConnectionPointReferencePointAutomation(IJunctionConnectionPointPosition value)
		{
			// The argument name in the exception differs from the parameter name value, so callers
			// see "JunctionObject" in the message.
			if ((value == null))
			{
				 ArgumentNullException e = null;
				throw e = new ArgumentNullException("JunctionObject");
			}
			this.encapsulatedObject = value;
		}
		
		/// <summary>
		/// Clears only the wrapped position and does not call a base implementation.
		/// </summary>
		protected override void DisableElement()
		{
			this.encapsulatedObject = null;
		}
		
		/// <summary>
		/// Z has no validity check of its own, so a null encapsulatedObject after DisableElement
		/// surfaces here. The COM members guard against this with IsValid.
		/// </summary>
		public double Z
		{
			get
			{
				return this.encapsulatedObject.Z;
			}
			set
			{
				this.encapsulatedObject.Z = value;
				// The check runs after the write and compares what the position kept with what was
				// requested. For example, if 5.0 is written and the position stores 3.0, the
				// difference of 2.0 exceeds MinimalDoubleValue and ArgumentOutOfRangeException is
				// thrown. Differences at or below MinimalDoubleValue are accepted.
				if ((System.Math.Abs((double)(this.encapsulatedObject.Z - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue))
				{
					 ArgumentOutOfRangeException e = null;
					throw e = new ArgumentOutOfRangeException();
				}
			}
		}
		
		/// <summary>
		/// Uses the same write-then-compare rule as Z, with MinimalDoubleValue as the tolerance.
		/// </summary>
		public double HeightSlope
		{
			get
			{
				return this.encapsulatedObject.HeightSlope;
			}
			set
			{
				this.encapsulatedObject.HeightSlope = value;
				// A slope the position adjusts by more than MinimalDoubleValue makes this setter
				// throw, even though the write above has already been made.
				if ((System.Math.Abs((double)(this.encapsulatedObject.HeightSlope - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue))
				{
					 ArgumentOutOfRangeException e = null;
					throw e = new ArgumentOutOfRangeException();
				}
			}
		}
		
		/// <summary>
		/// Same read-back rule as HeightSlope and Z.
		/// </summary>
		public double LateralSlope
		{
			get
			{
				return this.encapsulatedObject.LateralSlope;
			}
			set
			{
				this.encapsulatedObject.LateralSlope = value;
				if ((System.Math.Abs((double)(this.encapsulatedObject.LateralSlope - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue))
				{
					 ArgumentOutOfRangeException e = null;
					throw e = new ArgumentOutOfRangeException();
				}
			}
		}
		
		/// <summary>
		/// X, Y and AngleZ write straight through, so whatever the position does with the value is
		/// accepted silently.
		/// </summary>
		public double X
		{
			get
			{
				return this.encapsulatedObject.X;
			}
			set
			{
				this.encapsulatedObject.X = value;
			}
		}
		
		public double Y
		{
			get
			{
				return this.encapsulatedObject.Y;
			}
			set
			{
				this.encapsulatedObject.Y = value;
			}
		}
		
		/// <summary>
		/// AngleZ writes through like X and Y, without the tolerance comparison used for Z and the
		/// slopes.
		/// </summary>
		public double AngleZ
		{
			get
			{
				return this.encapsulatedObject.AngleZ;
			}
			set
			{
				this.encapsulatedObject.AngleZ = value;
			}
		}
	}
}
#pragma warning restore 1591
