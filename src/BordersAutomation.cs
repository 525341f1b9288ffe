/*
 * Mirrors a read-only observable collection of junction connection points as an indexable,
 * enumerable COM collection of BorderAutomation wrappers. The constructor wraps each existing item
 * in source order and subscribes to CollectionChangedEvent. The handler then keeps the wrapper
 * list in the same positions as the source and invalidates each wrapper it discards. The
 * IMABorders members marshal through the STA invoker, check IsValid and forward to the public
 * Count, Item and GetEnumerator, which read the wrapper list. DisableElement invalidates every
 * wrapper and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.Common.Types.Automation;
using System.Collections.Specialized;

using RoadGeneratorDataInterfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using RoadGeneratorData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using RoadGeneratorAutomationInterfaces = torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (IMABorders))]
	[ComVisible(true)]
	public class BordersAutomation : ValidElement, IMABorders, RoadGeneratorAutomationInterfaces.IBordersInternal
	{
		/// <summary>
		/// Kept index-aligned with encapsulatedObject, so that borders[i] wraps the source item at
		/// position i.
		/// </summary>
		ObservableCollection<BorderAutomation> borders;
		RoadGeneratorDataInterfaces.ReadOnlyObservableCollectionWithPublicEvents<RoadGeneratorDataInterfaces.IJunctionConnectionPointExtended> encapsulatedObject;
		private STAInvoker m_STAInvoker = new STAInvoker();

		public BordersAutomation(RoadGeneratorDataInterfaces.ReadOnlyObservableCollectionWithPublicEvents<RoadGeneratorDataInterfaces.IJunctionConnectionPointExtended> element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			encapsulatedObject = element;
			borders = new System.Collections.ObjectModel.ObservableCollection<BorderAutomation>();
			encapsulatedObject.CollectionChangedEvent += EncapsulatedObjectCollectionChanged;

			foreach (var item in encapsulatedObject)
			{
				borders.Add(new BorderAutomation(item));
			}
		}

		protected override void DisableElement()
		{
			foreach (var item in borders)
			{
				item.IsValid = false;
			}
			// Unsubscribing removes the source's reference to this handler, so later changes to
			// the source are no longer mirrored into this disabled collection.
			encapsulatedObject.CollectionChangedEvent -= EncapsulatedObjectCollectionChanged;
			encapsulatedObject = null;
		}

		void EncapsulatedObjectCollectionChanged(System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			int i;
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Inserts the new wrappers one after another from NewStartingIndex; two items
					// added at index 3 land at 3 and 4.
					i = e.NewStartingIndex;
					// Each item is cast to the concrete JunctionConnectionPoint, so an item of
					// another type throws InvalidCastException.
					foreach (RoadGeneratorData.JunctionConnectionPoint lane in e.NewItems)
					{
						borders.Insert(i, new BorderAutomation(lane));
						i += 1;
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					// The index is not advanced, because each RemoveAt shifts the next wrapper
					// into position i. Removing two items from index 2 removes borders[2] twice:
					// first the wrapper for old item 2, then the one for old item 3.
					i = e.OldStartingIndex;
					foreach (RoadGeneratorData.JunctionConnectionPoint lane in e.OldItems)
					{
						borders[i].IsValid = false;
						borders.RemoveAt(i);
					}
					break;
				case NotifyCollectionChangedAction.Move:
					// Moves the single wrapper at OldStartingIndex to NewStartingIndex.
					borders.Move(e.OldStartingIndex, e.NewStartingIndex);
					break;
				case NotifyCollectionChangedAction.Replace:
					// Only the wrapper at OldStartingIndex is invalidated and replaced, built from
					// the first of NewItems.
					borders[e.OldStartingIndex].IsValid = false;
					borders[e.OldStartingIndex] = new BorderAutomation((RoadGeneratorData.JunctionConnectionPoint)e.NewItems[0]);
					break;
				case NotifyCollectionChangedAction.Reset:
					foreach (BorderAutomation item in borders)
					{
						item.IsValid = false;
					}
					borders.Clear();
					break;
				default:
					break;
			}
		}

		int IMABorders.Count
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					var d = new STAInvoker.STACallWrapper<int>(() => ((IMABorders)this).Count);
					return m_STAInvoker.Call<int>(d);
				}
				using (new AutomationFlag(true))
				{
					if (IsValid)
					{
						return ((RoadGeneratorAutomationInterfaces.IBordersInternal)this).Count;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		public int Count
		{
			get { return borders.Count; }
		}

		object IMABorders.Item(System.Object Variable)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				var d = new STAInvoker.STACallWrapper<object, object>(((IMABorders)this).Item);
				return m_STAInvoker.Call<object, object>(d, Variable);
			}
			using (new AutomationFlag(true))
			{
				if (IsValid)
				{
					return ((RoadGeneratorAutomationInterfaces.IBordersInternal)this).Item(Variable);
				}
				else
				{
					throw new System.Runtime.InteropServices.COMException("Object is invalid.");
				}
			}
		}

		public object Item(System.Object Variable)
		{
			// Accepts an Int32 or a Double index. A Double is truncated toward zero, so 2.9
			// selects item 2 and -0.5 becomes 0 and selects the first item, while -1.0 throws. Any
			// other argument type, including a string or an Int64, throws
			// ArgumentOutOfRangeException.
			if (Variable is Int32)
			{
				Int32 index = ((Int32)(Variable));
				// Valid indices run from 0 to Count - 1, so an empty collection rejects every
				// index.
				if (index < 0 || index >= borders.Count)
				{
					throw new System.ArgumentOutOfRangeException();
				}
				else
				{
					return borders[index];
				}
			}
			else if (Variable is Double)
			{
				Int32 index = (Int32)((Double)Variable);
				if (index < 0 || index >= borders.Count)
				{
					throw new System.ArgumentOutOfRangeException();
				}
				else
				{
					return borders[index];
				}
			}
			else
			{
				throw new System.ArgumentOutOfRangeException();
			}
		}

		System.Collections.IEnumerator IMABorders.GetEnumerator()
		{
			if (m_STAInvoker.InvokeRequired)
			{
				var d = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((IMABorders)this).GetEnumerator);
				return m_STAInvoker.Call<System.Collections.IEnumerator>(d);
			}
			using (new AutomationFlag(true))
			{
				if (IsValid)
				{
					return ((RoadGeneratorAutomationInterfaces.IBordersInternal)this).GetEnumerator();
				}
				else
				{
					throw new System.Runtime.InteropServices.COMException("Object is invalid.");
				}
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// The enumerator is taken over the wrapper list itself, not over the source
			// collection.
			return new GenericEnumeratorWrapper(borders.GetEnumerator());
		}
	}
}
