/*
 * Exposes a bridge item's height and margin, plus alias creation, to COM clients. Each
 * IMABridgeItem member marshals through the STA invoker when needed and checks IsValid inside an
 * AutomationFlag scope. It then forwards to the public property or to the
 * IBaseAliasElementInternal implementation. The public setters write the value to the data object
 * and read it back, and they throw when the stored value differs from the requested one by more
 * than the configured minimal double value.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.Shared.Automation;

using RoadGeneratorData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadGeneratorDataInterfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using RoadGeneratorAutomationInterfaces = torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using SharedAutomationInterfaces = torneTec.ModelDesk.Shared.Automation.Internal;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMABridgeItem))]
	[ComVisible(true)]
	public class BridgeItemAutomation : AliasElement, IMABridgeItem, RoadGeneratorAutomationInterfaces.IBridgeItemInternal, SharedAutomationInterfaces.IBaseAliasElementInternal
	{
		/// <summary>
		/// Cleared by DisableElement. The public Height and Margin use it without a validity check,
		/// so they depend on the interface members having checked IsValid first.
		/// </summary>
		RoadGeneratorData.ESBridgeItem encapsulatedObject;
		private STAInvoker m_STAInvoker = new STAInvoker();

		public BridgeItemAutomation(RoadGeneratorData.ESBridgeItem item) : base(item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException("item");
			}
			encapsulatedObject = item;
		}

		/// <summary>
		/// Drops this class's data reference first, then lets the base class disable its own state.
		/// </summary>
		protected override void DisableElement()
		{
			encapsulatedObject = null;
			base.DisableElement();
		}

		[DataPropertyName("Height")]
		public double Height
		{
			get { return encapsulatedObject.Height; }
			set
			{
				// The value is written before it is checked, so a value that the data object
				// adjusts stays stored even when the exception is thrown. If 60 is requested and
				// the item keeps 50, the difference of 10 exceeds the tolerance, so the caller
				// gets ArgumentOutOfRangeException while the height remains 50.
				encapsulatedObject.Height = value;
				if (Math.Abs(encapsulatedObject.Height - value) > RoadGeneratorData.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
				{
					throw new System.ArgumentOutOfRangeException("Height out of range.");
				}
			}
		}

		[DataPropertyName("Margin")]
		public double Margin
		{
			// Margin is accessed through ESBatterItem, so the wrapped bridge item must also be an
			// ESBatterItem, or the cast throws InvalidCastException.
			get { return ((RoadGeneratorData.ESBatterItem)encapsulatedObject).Margin; }
			set
			{
				((RoadGeneratorData.ESBatterItem)encapsulatedObject).Margin = value;
				// Uses the same write-then-compare check as Height.
				if (Math.Abs(((RoadGeneratorData.ESBatterItem)encapsulatedObject).Margin - value) > RoadGeneratorData.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
				{
					throw new System.ArgumentOutOfRangeException("Margin out of range.");
				}
			}
		}

		double IMABridgeItem.Height
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<double>(() => ((IMABridgeItem)this).Height);
					return m_STAInvoker.Call<double>(d);
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						return ((RoadGeneratorAutomationInterfaces.IBridgeItemInternal)this).Height;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// The setter passes the value to the invoker along with a delegate that
					// re-enters this same setter, so the check and the write below run only in the
					// re-entered call.
					var d = new STAInvoker.STACallWrapperVoid<double>(v => ((IMABridgeItem)this).Height = v);
					m_STAInvoker.Call(d, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						((RoadGeneratorAutomationInterfaces.IBridgeItemInternal)this).Height = value;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		double IMABridgeItem.Margin
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<double>(() => ((IMABridgeItem)this).Margin);
					return m_STAInvoker.Call<double>(d);
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						return ((RoadGeneratorAutomationInterfaces.IBridgeItemInternal)this).Margin;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapperVoid<double>(v => ((IMABridgeItem)this).Margin = v);
					m_STAInvoker.Call(d, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						((RoadGeneratorAutomationInterfaces.IBridgeItemInternal)this).Margin = value;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		bool IMABridgeItem.AddAlias(String PropertyName)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				var d = new STAInvoker.STACallWrapper<bool, string>(((IMABridgeItem)this).AddAlias);
				return m_STAInvoker.Call<bool, string>(d, PropertyName);
			}
			using (new AutomationFlag(true))
			{
				if (IsValid)
				{
					// Alias creation goes through the IBaseAliasElementInternal implementation,
					// and the bool it returns is passed back to the client unchanged.
					return ((SharedAutomationInterfaces.IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				else
				{
					throw new System.Runtime.InteropServices.COMException("Object is invalid.");
				}
			}
		}
	}
}
