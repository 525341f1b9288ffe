/*
 * Presents one lane's predecessor or successor lane links as a COM-visible collection of
 * LaneLinkAutomation wrappers. Each COM-facing member hops onto the STA thread when needed, checks
 * validity inside an AutomationFlag scope, and then forwards to the public ILaneLinksInternal
 * member of the same name. The wrapper list is filled in the constructor and then kept in step
 * with the lane through its CollectionChangedEvent, so Add and Remove change the lane and let that
 * event update the list. DisableElement invalidates every wrapper and unsubscribes, and after it
 * runs the instance holds no lane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.Helper;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using AllowedManeuverType = torneTec.ModelDesk.RoadGenerator.Automation.Internal.AllowedManeuverType;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	/// <summary>
	/// COM clients see only IMALaneLinks, because no class interface is generated.
	/// </summary>
	[ComVisible(true), ComDefaultInterface(typeof(IMALaneLinks)), ClassInterface(ClassInterfaceType.None)]
	public class LaneLinksAutomation : ValidElement, IMALaneLinks, ILaneLinksInternal
	{
		private IBasicLane lane;

		/// <summary>
		/// Chosen once in the constructor, this flag selects the predecessor or successor side for
		/// every lane call and event subscription.
		/// </summary>
		private bool predecessor;

		/// <summary>
		/// Holds one wrapper per lane link, in the order the lane reported them;
		/// OnCollectionChangedEvent keeps it in step.
		/// </summary>
		private ObservableCollection<LaneLinkAutomation> laneLinks;

		private STAInvoker m_STAInvoker = new STAInvoker();

		int IMALaneLinks.Count
		{
			get
			{
				// When called off the STA thread, a delegate is bound to this same explicit
				// interface member by name and run through the invoker, so the call comes back
				// here on the right thread and takes the branch below.
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<int> method_ = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.get_Count");
					return m_STAInvoker.Call(method_);
				}
				// The flag is enabled only for the length of the forwarded call and is disposed
				// even when the call throws.
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return ((ILaneLinksInternal)this).Count;
					}
					// Raised after DisableElement or any other invalidation, so COM callers get a
					// COMException instead of a null lane.
					throw new COMException("Object is invalid.");
				}
			}
		}

		IMALaneLink IMALaneLinks.Add(int LaneIndex, IMARoadConnnectionPoint ConnectionPoint, bool Bidirectional, AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IMALaneLink, int, IMARoadConnnectionPoint, bool, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType> method_ = (STAInvoker.STACallWrapper<IMALaneLink, int, IMARoadConnnectionPoint, bool, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMALaneLink, int, IMARoadConnnectionPoint, bool, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType, AllowedManeuverType>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.Add");
				return m_STAInvoker.Call(method_, LaneIndex, ConnectionPoint, Bidirectional, AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					// The cast to IRoadConnectionPointInternal throws InvalidCastException for a
					// COM object that does not implement it; a null connection point passes
					// through.
					return (IMALaneLink)((ILaneLinksInternal)this).Add(LaneIndex, (IRoadConnectionPointInternal)ConnectionPoint, Bidirectional, AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5);
				}
				throw new COMException("Object is invalid.");
			}
		}

		/// <summary>
		/// The enumerator wraps the live wrapper list, so changes to the lane's links while
		/// enumerating can invalidate it.
		/// </summary>
		IEnumerator IMALaneLinks.GetEnumerator()
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IEnumerator> method_ = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.GetEnumerator");
				return m_STAInvoker.Call(method_);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return ((ILaneLinksInternal)this).GetEnumerator();
				}
				throw new COMException("Object is invalid.");
			}
		}

		IMALaneLink IMALaneLinks.Item(int Index)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IMALaneLink, int> method_ = (STAInvoker.STACallWrapper<IMALaneLink, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMALaneLink, int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.Item");
				return m_STAInvoker.Call(method_, Index);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return (IMALaneLink)((ILaneLinksInternal)this).Item(Index);
				}
				throw new COMException("Object is invalid.");
			}
		}

		/// <summary>
		/// Value may be either a lane index or a lane link wrapper; see the public Remove.
		/// </summary>
		bool IMALaneLinks.Remove(object Value, bool Bidirectional)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<bool, object, bool> method_ = (STAInvoker.STACallWrapper<bool, object, bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object, bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.Remove");
				return m_STAInvoker.Call(method_, Value, Bidirectional);
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					return ((ILaneLinksInternal)this).Remove(Value, Bidirectional);
				}
				throw new COMException("Object is invalid.");
			}
		}

		void IMALaneLinks.RemoveAll(bool Bidirectional)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapperVoid<bool> method_ = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneLinks.RemoveAll");
				m_STAInvoker.Call(method_, Bidirectional);
				return;
			}
			using (new AutomationFlag(enable: true))
			{
				if (IsValid)
				{
					((ILaneLinksInternal)this).RemoveAll(Bidirectional);
				}
				else
				{
					throw new COMException("Object is invalid.");
				}
			}
		}

		/// <summary>
		/// Builds the initial wrappers from the lane's current links and then subscribes, so any
		/// later change arrives through OnCollectionChangedEvent.
		/// </summary>
		public LaneLinksAutomation(IBasicLane basicLane, bool predecessor)
		{
			lane = basicLane;
			this.predecessor = predecessor;
			laneLinks = new ObservableCollection<LaneLinkAutomation>();
			if (predecessor)
			{
				foreach (ILaneLink predecessorLaneLink in lane.ReadOnlyPredecessorLaneLinks)
				{
					laneLinks.Add(new LaneLinkAutomation(predecessorLaneLink));
				}
				((ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>)lane.ReadOnlyPredecessorLaneLinks).CollectionChangedEvent += OnCollectionChangedEvent;
				// Returns here so only the predecessor list is wrapped and watched.
				return;
			}
			foreach (ILaneLink successorLaneLink in lane.ReadOnlySuccessorLaneLinks)
			{
				laneLinks.Add(new LaneLinkAutomation(successorLaneLink));
			}
			((ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>)lane.ReadOnlySuccessorLaneLinks).CollectionChangedEvent += OnCollectionChangedEvent;
		}

		/// <summary>
		/// Mirrors changes in the lane's link list. New links get new wrappers, and wrappers whose
		/// links are gone are invalidated before they are dropped.
		/// </summary>
		private void OnCollectionChangedEvent(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
			case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
			{
				foreach (object newItem in e.NewItems)
				{
					if (newItem is ILaneLink item)
					{
						laneLinks.Add(new LaneLinkAutomation(item));
					}
				}
				break;
			}
			case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
			{
				foreach (object oldItem in e.OldItems)
				{
					// Finds a wrapper by reference equality with the removed link; if there is
					// none, IndexOf gets null and returns -1, so the removal is skipped.
					int index = laneLinks.IndexOf(laneLinks.FirstOrDefault((LaneLinkAutomation item) => item.EncapsulatedObject == oldItem));
					if (index >= 0)
					{
						// Invalidating before removal makes COM clients that still hold this
						// wrapper fail on later calls.
						laneLinks[index].IsValid = false;
						laneLinks.RemoveAt(index);
					}
				}
				break;
			}
			// Move and Replace are ignored, so the wrapper order or contents can drift from the
			// lane after such events.
			case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
			case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
				break;
			// A reset drops every wrapper instead of rebuilding them from the lane.
			case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
			{
				foreach (LaneLinkAutomation laneLink in laneLinks)
				{
					laneLink.IsValid = false;
				}
				laneLinks.Clear();
				break;
			}
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Unsubscribes from the same list the constructor chose, which stops this object from
		/// being kept alive by the lane's event.
		/// </summary>
		protected override void DisableElement()
		{
			foreach (LaneLinkAutomation laneLink in laneLinks)
			{
				laneLink.IsValid = false;
			}
			if (predecessor)
			{
				((ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>)lane.ReadOnlyPredecessorLaneLinks).CollectionChangedEvent -= OnCollectionChangedEvent;
			}
			else
			{
				((ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>)lane.ReadOnlySuccessorLaneLinks).CollectionChangedEvent -= OnCollectionChangedEvent;
			}
			// After this, any call that reaches the lane will throw a NullReferenceException; the
			// COM members block this through IsValid.
			lane = null;
		}

		public int Count => laneLinks.Count;

		public ILaneLinkInternal Item(int index)
		{
			// Valid indices run from 0 to Count - 1; with three links, index 3 or -1 throws.
			if (index < 0 || index >= laneLinks.Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			return laneLinks[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new GenericEnumeratorWrapper(laneLinks.GetEnumerator());
		}

		public ILaneLinkInternal Add(int LaneIndex, IRoadConnectionPointInternal ConnectionPoint, bool Bidirectional = false, AllowedManeuverType AllowedManeuverType1 = default, AllowedManeuverType AllowedManeuverType2 = default, AllowedManeuverType AllowedManeuverType3 = default, AllowedManeuverType AllowedManeuverType4 = default, AllowedManeuverType AllowedManeuverType5 = default)
		{
			// Merges the five maneuver flags into one value; if the helper rejects the
			// combination, no link is added.
			if (!FlagEnumHelper.CombineAllowedManeuverTypes(AllowedManeuverType1, AllowedManeuverType2, AllowedManeuverType3, AllowedManeuverType4, AllowedManeuverType5, out var AllowedManeuverType))
			{
				throw new ArgumentOutOfRangeException();
			}
			RoadConnectionPointAutomation roadConnectionPointAutomation = ConnectionPoint as RoadConnectionPointAutomation;
			// Passes the encapsulated connection point, or null when ConnectionPoint is null or
			// not a RoadConnectionPointAutomation.
			bool added = ((!predecessor) ? lane.AddSuccessorLaneLink(LaneIndex, Bidirectional, roadConnectionPointAutomation?.encapsulatedObject, AllowedManeuverType) : lane.AddPredecessorLaneLink(LaneIndex, Bidirectional, roadConnectionPointAutomation?.encapsulatedObject, AllowedManeuverType));
			if (!added)
			{
				throw new ArgumentOutOfRangeException();
			}
			// The returned wrapper is found in laneLinks, which changes only through
			// OnCollectionChangedEvent, so a link the lane added without raising that event leads
			// to the throw below.
			foreach (LaneLinkAutomation laneLink in laneLinks.Reverse())
			{
				// Matches on the lane index, searching from the end, so if several wrappers share
				// that index, the most recently appended one is returned.
				if (laneLink.Index == LaneIndex)
				{
					return laneLink;
				}
			}
			throw new ArgumentOutOfRangeException();
		}

		public bool Remove(object Value, bool Bidirectional = true)
		{
			// An int is read as a target lane index, and the first link whose TargetLane has that
			// index is removed; when nothing matches, null is handed to the lane.
			if (Value is int)
			{
				int LaneIndex = (int)Value;
				if (predecessor)
				{
					ILaneLink predecessorLaneLink = lane.ReadOnlyPredecessorLaneLinks.FirstOrDefault((ILaneLink x) => x.TargetLane.LaneIndex == LaneIndex);
					return lane.RemovePredecessorLaneLink(predecessorLaneLink, Bidirectional);
				}
				ILaneLink successorLaneLink = lane.ReadOnlySuccessorLaneLinks.FirstOrDefault((ILaneLink x) => x.TargetLane.LaneIndex == LaneIndex);
				return lane.RemoveSuccessorLaneLink(successorLaneLink, Bidirectional);
			}
			// A wrapper is removed by its encapsulated link, and its own wrapper is invalidated
			// later when the lane raises Remove.
			if (Value is LaneLinkAutomation laneLinkAutomation)
			{
				if (predecessor)
				{
					ILaneLink encapsulatedObject = laneLinkAutomation.EncapsulatedObject;
					return lane.RemovePredecessorLaneLink(encapsulatedObject, Bidirectional);
				}
				ILaneLink successorEncapsulatedObject = laneLinkAutomation.EncapsulatedObject;
				return lane.RemoveSuccessorLaneLink(successorEncapsulatedObject, Bidirectional);
			}
			// Values of any other type are ignored, and the method reports that nothing was
			// removed.
			return false;
		}

		/// <summary>
		/// Clears only the side chosen by predecessor, and wrapper cleanup follows from the lane's
		/// change events.
		/// </summary>
		public void RemoveAll(bool Bidirectional = true)
		{
			if (predecessor)
			{
				lane.RemoveAllPredecessorLaneLinks(Bidirectional);
			}
			else
			{
				lane.RemoveAllSuccessorLaneLinks(Bidirectional);
			}
		}
	}
}
