/*
 * Exposes one junction connection point to COM clients as a border, giving its entry/exit type,
 * its outer line and its scenery. Each IMABorder member first redirects calls that need STA
 * marshalling back through itself. It then checks IsValid inside an AutomationFlag scope and
 * forwards to the matching public IBorderInternal member, which reads the wrapped data object
 * directly. The line-property and scenery wrappers are created once in the constructor and are
 * invalidated together with this object in DisableElement.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation;

using RoadGeneratorData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadGeneratorDataInterfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using RoadGeneratorAutomationInterfaces = torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (IMABorder))]
	[ComVisible(true)]
	public class BorderAutomation : ValidElement, IMABorder, RoadGeneratorAutomationInterfaces.IBorderInternal
	{
		/// <summary>
		/// Set once in the constructor and cleared by DisableElement. The public members read it
		/// directly, so they work only while the wrapper has not been disabled.
		/// </summary>
		RoadGeneratorDataInterfaces.IJunctionConnectionPointExtended encapsulatedObject;
		LinePropertyAutomation lineProperty;
		JunctionSceneryAutomation scenery;
		private STAInvoker m_STAInvoker = new STAInvoker();

		public BorderAutomation(RoadGeneratorDataInterfaces.IJunctionConnectionPointExtended border)
		{
			if (border == null)
			{
				throw new System.ArgumentNullException("border");
			}
			encapsulatedObject = border;
			// The child wrappers are built once here, so OuterLine and Scenery hand out the same
			// two instances for the lifetime of this border.
			lineProperty = new LinePropertyAutomation(encapsulatedObject.Line);
			scenery = new JunctionSceneryAutomation(encapsulatedObject);
		}

		/// <summary>
		/// Invalidates both child wrappers along with this one, since both were created from this
		/// border's connection point, then drops the data reference.
		/// </summary>
		protected override void DisableElement()
		{
			lineProperty.IsValid = false;
			scenery.IsValid = false;
			encapsulatedObject = null;
		}

		IMALineProperty IMABorder.OuterLine
		{
			get
			{
				// When InvokeRequired is true, a delegate that re-enters this same getter is
				// passed to the invoker, so the validity check and the forwarding below run only
				// in the re-entered call.
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<IMALineProperty>(() => ((IMABorder)this).OuterLine);
					return m_STAInvoker.Call<IMALineProperty>(d);
				}
				// The flag is scoped by using, so it is disposed both on the normal return and
				// when the COMException is thrown.
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						// The internal member is typed ILinePropertyInternal, so the cast to
						// IMALineProperty needs the stored LinePropertyAutomation to implement the
						// public interface as well, or it throws InvalidCastException.
						return (IMALineProperty)((RoadGeneratorAutomationInterfaces.IBorderInternal)this).OuterLine;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		IMAJunctionScenery IMABorder.Scenery
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<IMAJunctionScenery>(() => ((IMABorder)this).Scenery);
					return m_STAInvoker.Call<IMAJunctionScenery>(d);
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						return (IMAJunctionScenery)((RoadGeneratorAutomationInterfaces.IBorderInternal)this).Scenery;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		RoadGeneratorAutomationInterfaces.BorderTypeInternal IMABorder.Type
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<RoadGeneratorAutomationInterfaces.BorderTypeInternal>(() => ((IMABorder)this).Type);
					return m_STAInvoker.Call<RoadGeneratorAutomationInterfaces.BorderTypeInternal>(d);
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						return ((RoadGeneratorAutomationInterfaces.IBorderInternal)this).Type;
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
					// The setter follows the same pattern: the value goes to the invoker together
					// with a delegate that re-enters this setter.
					var d = new STAInvoker.STACallWrapperVoid<RoadGeneratorAutomationInterfaces.BorderTypeInternal>(v => ((IMABorder)this).Type = v);
					m_STAInvoker.Call(d, value);
					return;
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						((RoadGeneratorAutomationInterfaces.IBorderInternal)this).Type = value;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		public RoadGeneratorAutomationInterfaces.BorderTypeInternal Type
		{
			get
			{
				// Maps Entry to Entry and every other BorderTypes value to Exit.
				if (encapsulatedObject.BorderType == RoadGeneratorDataInterfaces.BorderTypes.Entry)
				{
					return RoadGeneratorAutomationInterfaces.BorderTypeInternal.Entry;
				}
				else
				{
					return RoadGeneratorAutomationInterfaces.BorderTypeInternal.Exit;
				}
			}
			set
			{
				// Only Entry and Exit are accepted. Any other BorderTypeInternal value, such as
				// one cast from an undefined integer, throws ArgumentOutOfRangeException and
				// leaves the connection point unchanged.
				if (value == RoadGeneratorAutomationInterfaces.BorderTypeInternal.Entry)
				{
					encapsulatedObject.BorderType = RoadGeneratorDataInterfaces.BorderTypes.Entry;
				}
				else if (value == RoadGeneratorAutomationInterfaces.BorderTypeInternal.Exit)
				{
					encapsulatedObject.BorderType = RoadGeneratorDataInterfaces.BorderTypes.Exit;
				}
				else
				{
					throw new System.ArgumentOutOfRangeException();
				}
			}
		}

		public RoadGeneratorAutomationInterfaces.ILinePropertyInternal OuterLine
		{
			get { return lineProperty; }
		}

		public RoadGeneratorAutomationInterfaces.IJunctionSceneryInternal Scenery
		{
			get { return scenery; }
		}
	}
}
