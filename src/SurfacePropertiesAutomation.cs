/*
 * Exposes a road surface's friction and tire-parameter settings to COM clients by wrapping one
 * Surface object. The public Friction and TireParameter properties validate input and read or
 * write the wrapped Surface directly. The explicit IMASurfaceProperties members are the COM entry
 * points: each first hands off to the STA invoker when needed, then opens an automation flag scope
 * and checks IsValid before delegating to those public properties. AddAlias follows the same path
 * but ends in the IBaseAliasElementInternal implementation.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	/// <summary>
	/// This automation object is used to get and set the surface information.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMASurfaceProperties))]
	[ComVisible(true)]
	public class SurfacePropertiesAutomation : AliasElement, IMASurfaceProperties, ISurfacePropertiesInternal, IBaseAliasElementInternal
	{
		/// <summary>
		/// The wrapped surface is set once in the constructor and cleared by DisableElement, after
		/// which the public properties would throw NullReferenceException.
		/// </summary>
		private Surface encapsulatedObject;

		private STAInvoker m_STAInvoker = new STAInvoker();

		/// <summary>
		/// The base constructor receives surface before the null check below runs, so a null
		/// argument still reaches the base class first.
		/// </summary>
		public SurfacePropertiesAutomation(Surface surface) : base(surface)
		{
			if ((object)surface == null)
			{
				throw new ArgumentNullException("Surface");
			}
			this.encapsulatedObject = surface;
		}

		protected override void DisableElement()
		{
			// The reference is cleared before the base call; the COM members below check IsValid
			// before reaching the public properties that dereference it.
			this.encapsulatedObject = null;
			base.DisableElement();
		}

		[DataPropertyName("Friction")]
		public double Friction
		{
			get
			{
				return encapsulatedObject.Friction;
			}
			set
			{
				// Both bounds are inclusive: 0.0 and 1.0 are stored, while 1.2 or -0.1 throws and
				// the old value stays.
				if (value < 0.0 || value > 1.0)
				{
					throw new ArgumentOutOfRangeException();
				}
				encapsulatedObject.Friction = value;
			}
		}
	
		[DataPropertyName("TireParameter")]
		public TireParameterTypesInternal TireParameter
		{
			get
			{
				return (TireParameterTypesInternal)encapsulatedObject.TireParameter;
			}
			set
			{
				// Accepts Dry or Winter through Normal.
				if (value == TireParameterTypesInternal.Dry || (value >= TireParameterTypesInternal.Winter && value <= TireParameterTypesInternal.Normal))
				{
					// The value is cast to the data layer's SurfaceConditionTypes and the getter
					// casts it back, so the two enums are matched by number.
					encapsulatedObject.TireParameter = (SurfaceConditionTypes)value;
					return;
				}
				throw new ArgumentOutOfRangeException();
			}
		}

		double IMASurfaceProperties.Friction
		{
			get
			{
				// When the caller is on another thread, a lambda that re-enters this same member
				// is passed to the invoker, so the body below runs only in the call where
				// InvokeRequired is false.
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<double> method = () => ((IMASurfaceProperties)this).Friction;
					return m_STAInvoker.Call(method);
				}
				// The flag is scoped to this call by the using block; an invalid object raises a
				// COMException instead of reaching the wrapped surface.
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Friction;
					}
					throw new COMException("Object is invalid.");
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<double> method = newValue => ((IMASurfaceProperties)this).Friction = newValue;
					m_STAInvoker.Call(method, value);
					return;
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						Friction = value;
						return;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		TireParameterTypesInternal IMASurfaceProperties.TireParameter
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<TireParameterTypesInternal> method = () => ((IMASurfaceProperties)this).TireParameter;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return TireParameter;
					}
					throw new COMException("Object is invalid.");
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<TireParameterTypesInternal> method = newValue => ((IMASurfaceProperties)this).TireParameter = newValue;
					m_STAInvoker.Call(method, value);
					return;
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						TireParameter = value;
						return;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		bool IMASurfaceProperties.AddAlias(string PropertyName)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<bool, string> method = propertyName => ((IMASurfaceProperties)this).AddAlias(propertyName);
				return m_STAInvoker.Call(method, PropertyName);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				throw new COMException("Object is invalid.");
			}
		}
	}
}
