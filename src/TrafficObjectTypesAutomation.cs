/*
 * Exposes the list of available traffic object types to COM clients as a countable, indexable and
 * enumerable collection. It holds no data of its own: each member asks FactoryManager for the
 * current ITrafficObjectService and reads its TrafficObjects list, so results follow that service
 * as it changes. The explicit IMATrafficObjectTypes members marshal through the STA invoker when
 * required and check IsValid inside an automation flag scope before calling the public members.
 */
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMATrafficObjectTypes))]
	[ComVisible(true)]
	public class TrafficObjectTypesAutomation : ValidElement, IMATrafficObjectTypes, ITrafficObjectTypesInternal
	{
		private STAInvoker m_STAInvoker = new STAInvoker();

		/// <summary>
		/// The service is resolved anew on each access rather than cached, so Count, Item and
		/// GetEnumerator read whatever service the factory holds at that moment.
		/// </summary>
		private ITrafficObjectService TrafficObjectService => FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>().Instance;

		public int Count => TrafficObjectService.TrafficObjects.Count;

		/// <summary>
		/// There is nothing to release, since no wrapped object is held.
		/// </summary>
		protected override void DisableElement()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return new GenericEnumeratorWrapper(TrafficObjectService.TrafficObjects.GetEnumerator());
		}

		public string Item(int index)
		{
			// The index is passed straight to the list's indexer with no range check of its own.
			return TrafficObjectService.TrafficObjects[index];
		}

		int IMATrafficObjectTypes.Count
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<int> method = () => ((IMATrafficObjectTypes)this).Count;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Count;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		IEnumerator IMATrafficObjectTypes.GetEnumerator()
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IEnumerator> method = () => ((IMATrafficObjectTypes)this).GetEnumerator();
				return m_STAInvoker.Call(method);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return GetEnumerator();
				}
				throw new COMException("Object is invalid.");
			}
		}

		string IMATrafficObjectTypes.Item(int Index)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<string, int> method = index => ((IMATrafficObjectTypes)this).Item(index);
				return m_STAInvoker.Call(method, Index);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return Item(Index);
				}
				throw new COMException("Object is invalid.");
			}
		}
	}
}
