/*
 * Exposes a road's segment list to COM automation by wrapping a SegmentHandler and mirroring its
 * contents in a parallel list of ActiveSegmentAutomation wrappers kept in the same order. The
 * handler's CollectionChanged events drive every later change to that mirror. Add, InsertAfter and
 * Remove therefore only edit the handler, and then Add and InsertAfter read back the wrapper that
 * the event created. Each wrapper's ChangeType event is routed back into the handler by position.
 * The explicit IMASegments members marshal calls onto the STA thread, set an automation flag,
 * reject invalidated objects with a COMException and delegate to the public implementations.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Linq;
using System;
using torneTec.Common.Automation;
using STAInvoker = torneTec.Common.Automation.STAInvoker;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMASegments))]
	public class SegmentsAutomation : ValidElement, IMASegments, ISegmentsInternal
	{
	    #region fields
        /// <summary>
        /// Decides whether a call arrived off the STA thread and, if so, replays it there; every
        /// IMASegments member uses it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();	    
		/// <summary>
		/// Wrappers in the same order as the handler's segments; after construction only the
		/// CollectionChanged handler changes its contents.
		/// </summary>
		private ObservableCollection<ActiveSegmentAutomation> segments;
		/// <summary>
		/// The wrapped handler; DisableElement sets it to null, after which members that touch it
		/// cannot be used.
		/// </summary>
		private SegmentHandler encapsulatedObject;
		#endregion
		
	    #region constructor
		/// <summary>
		/// Subscribes to the handler before wrapping its current segments, then builds one wrapper
		/// per existing segment in enumeration order, each hooked to ChangeTypeEventHandler.
		/// </summary>
		public SegmentsAutomation(SegmentHandler segmentHandler)
		{
			if (segmentHandler == null)
			{
				throw new ArgumentNullException("segmentHandler");
			}

			encapsulatedObject = segmentHandler;
			encapsulatedObject.CollectionChanged += EncapsulatedObjectCollectionChanged;
			segments = new ObservableCollection<ActiveSegmentAutomation>();
			foreach (Segment segment in encapsulatedObject)
			{
				ActiveSegmentAutomation ActSeg = new ActiveSegmentAutomation(segment);
				ActSeg.ChangeType += ChangeTypeEventHandler;
				segments.Add(ActSeg);
			}
		}
		#endregion
		#region overrides

		/// <summary>
		/// Invalidates every wrapper and detaches both the wrappers' ChangeType events and the
		/// handler subscription, so later handler edits no longer reach this object.
		/// </summary>
		protected override void DisableElement()
		{
			foreach (ActiveSegmentAutomation ActSeg in segments)
			{
				ActSeg.IsValid = false;
				ActSeg.ChangeType -= ChangeTypeEventHandler;
			}
			encapsulatedObject.CollectionChanged -= EncapsulatedObjectCollectionChanged;
			encapsulatedObject = null;
			
		}
		#endregion

		#region methods

		/// <summary>
		/// Finds the position of the sender's segment in the handler by reference comparison, then
		/// asks the handler to change the type of the segment at that position to e.Type.
		/// </summary>
		private void ChangeTypeEventHandler(object sender, ChangeSegmentTypeEventArgs e)
		{
            int index = 0;
		    for(int i = 0; i <  encapsulatedObject.Count; i++)
		    {
		        if (((ActiveSegmentAutomation)sender).EncapsulatedObject == encapsulatedObject[i])
                {
                    index = i;
		            break;
                }
		    }
		
			encapsulatedObject.ChangeType(index, e.Type);
		}

		/// <summary>
		/// Keeps the wrapper list aligned with the handler for each collection action; wrappers
		/// that leave the list are marked invalid and unhooked so they stop forwarding type
		/// changes.
		/// </summary>
		private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		    int index;
		    switch (e.Action)
		    {
                case NotifyCollectionChangedAction.Add:
                    // New items go in one after another from the starting index: two segments
                    // added at index 3 become wrappers at positions 3 and 4.
                    index = e.NewStartingIndex;
                    foreach(Segment segment in e.NewItems)
                    {
                        var newSegment = new ActiveSegmentAutomation(segment);
                        newSegment.ChangeType += ChangeTypeEventHandler;
                        segments.Insert(index, newSegment);
                        index++;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removing at the same index for each old item works because the list shifts
                    // down after each removal: two items removed from index 1 take position 1
                    // twice. The range check uses Count, which is the wrapper list's count.
                    index = e.OldStartingIndex;
                    if (index >= 0 && index < Count)
                    {
                        foreach (Segment segment in e.OldItems)
                        {
                            segments[index].IsValid = false;
                            segments[index].ChangeType -= ChangeTypeEventHandler;
                            segments.RemoveAt(index);      
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Only the starting indices are used, so a single moved item is handled.
                    segments.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // The existing wrapper is kept and pointed at the first new segment, so
                    // references that clients hold to it stay live.
                    segments[e.OldStartingIndex].ChangeObject((Segment) e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (ActiveSegmentAutomation ActSeg in segments)
                    {
                        ActSeg.IsValid = false;
                        ActSeg.ChangeType -= ChangeTypeEventHandler;
                    }
                    segments.Clear();
                    break;
            }
		}

		/// <summary>
		/// Parses the name case-insensitively into SegmentTypesInternal and creates the matching
		/// segment: Straight, Clothoid and Circle map to their classes, and any other parsed value
		/// yields a Spline. Names that do not parse throw ArgumentOutOfRangeException.
		/// </summary>
		private Segment ActivateString(string type)
		{
            
            SegmentTypesInternal enumtype;
			if (Enum.TryParse(type, true, out enumtype))
			{
                if (enumtype == SegmentTypesInternal.Straight)
                {
                    return new Straight();
                }
                if (enumtype == SegmentTypesInternal.Clothoid)
                {
                    return new Clothoid();
                }

                if (enumtype == SegmentTypesInternal.Circle)
                {
                    return new Circular();
                }
			    
                return new Spline();
                
            }

		    throw new ArgumentOutOfRangeException();
		}
		#endregion
		#region interface implementations

		#region COMROADGENERATORMODEL

		public int Count
		{
			get { return segments.Count; }
		}

		/// <summary>
		/// Valid indices are 0 to Count - 1; anything else throws ArgumentOutOfRangeException.
		/// </summary>
		public ISegmentInternal Item(int index)
		{
            if (index < 0 || index >= segments.Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			return segments[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new GenericEnumeratorWrapper(segments.GetEnumerator());
		}

		/// <summary>
		/// Accepts a type name or a numeric SegmentTypesInternal value. Integers are turned into
		/// the enum's member name so that both forms go through ActivateString. Other argument
		/// types throw ArgumentOutOfRangeException.
		/// </summary>
		public ISegmentInternal Add(object Type)
		{
		    Segment NewSegment = null;
            if (Type is string)
            {
                NewSegment = ActivateString(Type as string);
            }
            else if (Type is int)
            {
                int number = (int)Type;
                string constName = Enum.GetName(typeof(SegmentTypesInternal), number);

                if ((constName != null) && (!constName.Equals(string.Empty)))
                {
                    NewSegment = ActivateString(constName);
                }

            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

		    // Names are 1-based on the new length: with three segments present, the new one is
		    // called "Segment 4".
		    NewSegment.Name = "Segment " + (Count + 1);
            encapsulatedObject.Add(NewSegment);


		    // The handler's Add event must have appended the matching wrapper by now. The last
		    // wrapper is returned only if it wraps this new segment; otherwise the call throws.
		    if (NewSegment == segments.Last().EncapsulatedObject)
		    {
		        return segments.Last();
		    }
		    else
		    {   
                throw new ArgumentOutOfRangeException();
            }
		}

		/// <summary>
		/// Index must name an existing segment, from 0 to Count - 1; the new segment goes directly
		/// after it.
		/// </summary>
		public ISegmentInternal InsertAfter(int Index, object Type)
		{
		    if ((Index >= Count) || (Index < 0))
			{
				throw new ArgumentOutOfRangeException();
			}

            Segment NewSegment = null;
            if (Type is string)
            {
                NewSegment = ActivateString(Type as string);
            }
            else if (Type is int)
            {
                int number = (int)Type;
                string constName = Enum.GetName(typeof(SegmentTypesInternal), number);

                if ((constName != null) && (!constName.Equals(string.Empty)))
                {
                    NewSegment = ActivateString(constName);
                }

            }
            else
            {
                 throw new ArgumentOutOfRangeException();
            }

            // The name uses the new segment's 1-based position: InsertAfter(0, ...) inserts at
            // position 1 and names the segment "Segment 2".
            NewSegment.Name = "Segment " + (Index + 2);
            encapsulatedObject.Insert(Index + 1, NewSegment);
            // Searches all wrappers for the one the handler's Add event created for this segment;
            // if none is found, the call throws.
            foreach(ActiveSegmentAutomation ActSeg in segments)
            {
                 if (NewSegment == ActSeg.EncapsulatedObject)
                {
                    return ActSeg;
                }

            }
            
            throw new ArgumentOutOfRangeException("Could not insert segment.");
		}


		/// <summary>
		/// Accepts either a wrapper or an integer index into the wrapper list. Both resolve to the
		/// wrapped segment and pass its Index minus one to the handler's Remove. Returns true when
		/// that call yields a non-null result, and false for any other argument type.
		/// </summary>
		public bool Remove(object Value)
		{
            if (Value is ActiveSegmentAutomation)
            {
                var ActSegAuto = Value as ActiveSegmentAutomation;
                if (encapsulatedObject.Remove(ActSegAuto.EncapsulatedObject.Index - 1) != null)
                {
                    return true;
                }
                return false;
            }
            
            if (Value is int)
            {
                int number = (int)Value;

                if (encapsulatedObject.Remove(segments[number].EncapsulatedObject.Index - 1) != null)
                {
                    return true;
                }
                return false;
            }

		    return false;
		}

		#endregion

		#endregion


		/// <summary>
		/// Every IMASegments member follows this pattern. Called off the STA thread, it replays
		/// itself there through m_STAInvoker, where InvokeRequired is false. Otherwise it runs
		/// inside an AutomationFlag scope and forwards to the ISegmentsInternal implementation, or
		/// throws COMException once the object has been invalidated.
		/// </summary>
		int IMASegments.Count
	    {
	        get
	        {
	            if (m_STAInvoker.InvokeRequired)
	            {
	                var del = new STAInvoker.STACallWrapper<int>(() => ((IMASegments)this).Count);
	                return m_STAInvoker.Call(del);
	            }

	            using (new AutomationFlag(true))
	            {
	                if (IsValid)
	                {
	                    return ((ISegmentsInternal)this).Count;
	                }
	                else
	                {
	                    throw new COMException("Object is invalid.");
	                }
	            }
	        }
	    }

	    IMASegment IMASegments.Add(object Type)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<IMASegment, object>(((IMASegments)this).Add);
	            return m_STAInvoker.Call(del, Type);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                // The internal Add returns an ActiveSegmentAutomation taken from the wrapper
	                // list, which this cast expects to implement IMASegment.
	                return (IMASegment)((ISegmentsInternal)this).Add(Type);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

	    IEnumerator IMASegments.GetEnumerator()
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<IEnumerator>(((IMASegments)this).GetEnumerator);
	            return m_STAInvoker.Call(del);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return ((ISegmentsInternal)this).GetEnumerator();
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

	    IMASegment IMASegments.InsertAfter(int Index, object Type)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<IMASegment, int, object>(((IMASegments)this).InsertAfter);
	            return m_STAInvoker.Call(del, Index, Type);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return (IMASegment)((ISegmentsInternal)this).InsertAfter(Index, Type);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

	    IMASegment IMASegments.Item(int Index)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<IMASegment, int>(((IMASegments)this).Item);
	            return m_STAInvoker.Call(del, Index);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return (IMASegment)((ISegmentsInternal)this).Item(Index);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

	    bool IMASegments.Remove(object Value)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<bool, object>(((IMASegments)this).Remove);
	            return m_STAInvoker.Call(del, Value);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return ((ISegmentsInternal)this).Remove(Value);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }
    }
}
