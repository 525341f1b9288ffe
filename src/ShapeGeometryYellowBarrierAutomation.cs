/*
 * Exposes the height, initial offset, type and width of a concrete-barrier shape geometry, plus
 * alias registration, through the COM interface IMAShapeGeometryYellowBarrier. Each member first
 * asks its STAInvoker whether the call must be redirected. If it must, the member passes the
 * invoker a delegate that re-enters the same interface member. Otherwise it runs inside an
 * AutomationFlag scope, checks IsValid and forwards to the IShapeGeometryConcreteBarrierInternal
 * or IBaseAliasElementInternal view of this object. Only InitialOffset can be written here.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[System.Runtime.InteropServices.ClassInterface(
		System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(IMAShapeGeometryYellowBarrier))]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ShapeGeometryYellowBarrierAutomation :
		ShapeGeometryConcreteBarrierAutomation,
		IMAShapeGeometryYellowBarrier
	{
		/// <summary>
		/// Created once in the constructor and consulted at the start of every interface member to
		/// choose between redirecting the call and running it directly.
		/// </summary>
		private STAInvoker m_STAInvoker;

		public ShapeGeometryYellowBarrierAutomation(ContinuousObject value)
		  : base(value)
		{
			this.m_STAInvoker = new STAInvoker();
		}

		#region IMAShapeGeometryYellowBarrier Members

		/// <summary>
		/// Read-only here; the number comes from the IShapeGeometryConcreteBarrierInternal view of
		/// this same object.
		/// </summary>
		double IMAShapeGeometryYellowBarrier.Height
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					// The delegate goes back through the public interface cast rather than the
					// internal one, so the redirected call repeats the InvokeRequired test, the
					// AutomationFlag scope and the IsValid check.
					STAInvoker.STACallWrapper<double> doubleCallWrapper = new STAInvoker.STACallWrapper<double>(
						delegate
						{ return ((IMAShapeGeometryYellowBarrier)this).Height; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				// The using block disposes the flag on every exit, including the COMException
				// thrown for an invalid object.
				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IShapeGeometryConcreteBarrierInternal)this).Height;
					}
					else
					{
						// An invalidated wrapper reports failure to COM clients as a COMException
						// instead of returning a value.
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		double IMAShapeGeometryYellowBarrier.InitialOffset
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<double> doubleCallWrapper = new STAInvoker.STACallWrapper<double>(
						delegate
						{ return ((IMAShapeGeometryYellowBarrier)this).InitialOffset; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IShapeGeometryConcreteBarrierInternal)this).InitialOffset;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			// A setter has no result to pass back, so it uses the void wrapper and hands the new
			// value to Call as an argument. The else branch stops the direct write from also
			// running after a redirected call.
			set
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<double> doubleCallWrapper = new STAInvoker.STACallWrapperVoid<double>(
						delegate
						{ ((IMAShapeGeometryYellowBarrier)this).InitialOffset = value; });
					m_STAInvoker.Call(doubleCallWrapper, value);
				}
				else
				{
					using (AutomationFlag flag = new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							((IShapeGeometryConcreteBarrierInternal)this).InitialOffset = value;
						}
						else
						{
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
						}
					}
				}
			}
		}

		GeometryTypesInternal IMAShapeGeometryYellowBarrier.Type
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<GeometryTypesInternal> doubleCallWrapper = new STAInvoker.STACallWrapper<GeometryTypesInternal>(
						delegate
						{ return ((IMAShapeGeometryYellowBarrier)this).Type; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IShapeGeometryConcreteBarrierInternal)this).Type;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		double IMAShapeGeometryYellowBarrier.Width
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<double> doubleCallWrapper = new STAInvoker.STACallWrapper<double>(
						delegate
						{ return ((IMAShapeGeometryYellowBarrier)this).Width; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IShapeGeometryConcreteBarrierInternal)this).Width;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}
		#endregion

		#region IBaseAliasElementInternal Members

		/// <inheritdoc/>
		bool IMAShapeGeometryYellowBarrier.AddAlias(string PropertyName)
		{
			// Alias registration follows the same redirect-then-validate pattern, passing the
			// property name unchanged to the IBaseAliasElementInternal implementation and
			// returning its result.
			if (this.m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<bool, string> boolCallWrapper = new STAInvoker.STACallWrapper<bool, string>(
					delegate
					{ return ((IMAShapeGeometryYellowBarrier)this).AddAlias(PropertyName); });
				return m_STAInvoker.Call(boolCallWrapper, PropertyName);
			}

			using (AutomationFlag flag = new AutomationFlag(true))
			{
				if (this.IsValid)
				{
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				else
				{
					throw new System.Runtime.InteropServices.COMException("Object is invalid.");
				}
			}
		}
		#endregion

	}
}
