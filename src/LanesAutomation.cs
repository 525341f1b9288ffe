/*
 * Exposes a lane handler to COM automation clients and keeps an observable list of LaneAutomation
 * wrappers in step with the handler's CollectionChanged events. Each explicit IMALanes member
 * first hands the call to the STA thread through STAInvoker when needed. Inside an AutomationFlag
 * scope it then checks IsValid and forwards to the public ILanesInternal members, which read the
 * wrapper list. Add and Remove work out a signed lane index from the handler's left or right lane
 * count and change only the handler; the wrapper list follows through the event handler.
 * DisableElement invalidates every wrapper and detaches from the handler.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;

[ComVisible(true)]
[ComDefaultInterface(typeof(IMALanes))]
[ClassInterface(ClassInterfaceType.None)]
public class LanesAutomation :
    ValidElement,
    IMALanes,
    ILanesInternal
{
  private readonly STAInvoker m_STAInvoker = new STAInvoker();

  private ObservableCollection<LaneAutomation> lanes;

  private ILanesHandler<int, Lane> encapsulatedObject;

  public LanesAutomation(ILanesHandler<int, Lane> laneHandler)
  {
    if (laneHandler == null)
    {
      throw new ArgumentNullException("laneHandler");
    }

    this.encapsulatedObject = laneHandler;
    // The subscription is made before the wrapper list is filled, so changes the handler reports
    // from here on reach this object.
    this.encapsulatedObject.CollectionChanged += LaneHandler_CollectionChanged;

    this.lanes = new ObservableCollection<LaneAutomation>();
    // Wrappers start out in the handler's own enumeration order, which the Add and Move cases
    // below keep mirroring.
    foreach (ILane lane in laneHandler)
    {
      this.lanes.Add(new LaneAutomation(lane));
    }
  }

  #region IMALanes Members

  int IMALanes.Count
  {
    get
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The delegate calls this same member again, this time through the invoker, instead of
        // running the body on the calling thread.
        STAInvoker.STACallWrapper<int> d = () => ((IMALanes)this).Count;
        return m_STAInvoker.Call<int>(d);
      }
      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          return ((ILanesInternal)this).Count;
        }
        // Once DisableElement has run, every automation member ends here instead of touching the
        // detached handler.
        throw new COMException("Object is invalid.");
      }
    }
  }

  IMALane IMALanes.Add(RoadSideTypes Side)
  {
    if (m_STAInvoker.InvokeRequired)
    {
      STAInvoker.STACallWrapper<IMALane, RoadSideTypes> d = ((IMALanes)this).Add;
      return m_STAInvoker.Call<IMALane, RoadSideTypes>(d, Side);
    }
    using (new AutomationFlag(true))
    {
      if (IsValid)
      {
        return (IMALane)((ILanesInternal)this).Add(Side);
      }
      throw new COMException("Object is invalid.");
    }
  }

  IEnumerator IMALanes.GetEnumerator()
  {
    if (m_STAInvoker.InvokeRequired)
    {
      STAInvoker.STACallWrapper<IEnumerator> d = ((IMALanes)this).GetEnumerator;
      return m_STAInvoker.Call<IEnumerator>(d);
    }
    using (new AutomationFlag(true))
    {
      if (IsValid)
      {
        return ((ILanesInternal)this).GetEnumerator();
      }
      throw new COMException("Object is invalid.");
    }
  }

  IMALane IMALanes.Item(int Index)
  {
    if (m_STAInvoker.InvokeRequired)
    {
      STAInvoker.STACallWrapper<IMALane, int> d = ((IMALanes)this).Item;
      return m_STAInvoker.Call<IMALane, int>(d, Index);
    }
    using (new AutomationFlag(true))
    {
      if (IsValid)
      {
        return (IMALane)((ILanesInternal)this).Item(Index);
      }
      throw new COMException("Object is invalid.");
    }
  }

  IMALane IMALanes.ItemByLaneIndex(int Index)
  {
    if (m_STAInvoker.InvokeRequired)
    {
      STAInvoker.STACallWrapper<IMALane, int> d = ((IMALanes)this).ItemByLaneIndex;
      return m_STAInvoker.Call<IMALane, int>(d, Index);
    }
    using (new AutomationFlag(true))
    {
      if (IsValid)
      {
        return (IMALane)((ILanesInternal)this).ItemByLaneIndex(Index);
      }
      throw new COMException("Object is invalid.");
    }
  }

  bool IMALanes.Remove(RoadSideTypes Side)
  {
    if (m_STAInvoker.InvokeRequired)
    {
      STAInvoker.STACallWrapper<bool, RoadSideTypes> d = ((IMALanes)this).Remove;
      return m_STAInvoker.Call<bool, RoadSideTypes>(d, Side);
    }
    using (new AutomationFlag(true))
    {
      if (IsValid)
      {
        return ((ILanesInternal)this).Remove(Side);
      }
      throw new COMException("Object is invalid.");
    }
  }

  #endregion

  #region ValidElement implementation

  /// <summary>
  /// Invalidates all lanes and detaches from the encapsulated object.
  /// </summary>
  protected override void DisableElement()
  {
    foreach (LaneAutomation lane in this.lanes)
    {
      lane.IsValid = false;
    }
    // Unsubscribing stops the handler from calling into this object after it has been invalidated.
    encapsulatedObject.CollectionChanged -= LaneHandler_CollectionChanged;
    encapsulatedObject = null;
  }

  #endregion

  #region Event Handling

  private void LaneHandler_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
  {
    switch (e.Action)
    {
      case NotifyCollectionChangedAction.Add:
        // The insert position is where the new lane's LaneIndex appears in the handler's current
        // order; if no handler lane matches, no wrapper is created.
        foreach (Lane newLane in e.NewItems)
        {
          int index = 0;
          foreach (Lane eachLane in this.encapsulatedObject)
          {
            if (eachLane.LaneIndex == newLane.LaneIndex)
            {
              this.lanes.Insert(index, new LaneAutomation(newLane));
              break;
            }
            index++;
          }
        }
        break;

      case NotifyCollectionChangedAction.Remove:
        // Wrappers are matched to removed lanes by LaneIndex, not by reference, and the wrapper is
        // invalidated before it leaves the list.
        foreach (Lane removedLane in e.OldItems)
        {
          int index = 0;
          foreach (LaneAutomation removeAutomationLane in this.lanes)
          {
            if (removeAutomationLane.LaneIndex == removedLane.LaneIndex)
            {
              break;
            }
            index++;
          }
          // If no wrapper matches, index equals lanes.Count and the indexer throws.
          this.lanes[index].IsValid = false;
          this.lanes.RemoveAt(index);
        }
        break;

      case NotifyCollectionChangedAction.Move:
        // The event's indices are applied as they are, which holds only while the wrapper list has
        // the same order as the handler.
        this.lanes.Move(e.OldStartingIndex, e.NewStartingIndex);
        break;

      case NotifyCollectionChangedAction.Replace:
        // Only the first old and new items are read, and every wrapper whose LaneIndex matches the
        // old lane is swapped for a new wrapper.
        for (int index = 0; index < this.lanes.Count; index++)
        {
          LaneAutomation automationLane = lanes[index];
          if (automationLane.EncapsulatedObject.LaneIndex == ((Lane)e.OldItems[0]).LaneIndex)
          {
            this.lanes[index].IsValid = false;
            this.lanes[index] = new LaneAutomation((Lane)e.NewItems[0]);
          }
        }
        break;

      case NotifyCollectionChangedAction.Reset:
        // Reset invalidates and drops all wrappers without rebuilding them from the handler.
        foreach (LaneAutomation removeAutomationLane in this.lanes)
        {
          removeAutomationLane.IsValid = false;
        }

        this.lanes.Clear();
        break;

      default:
        break;
    }
  }

  #endregion

  #region ILanes Members

  public int Count
  {
    get
    {
      return this.lanes.Count;
    }
  }

  public IEnumerator GetEnumerator()
  {
    return new GenericEnumeratorWrapper(lanes.GetEnumerator());
  }

  public ILaneInternal Item(int index)
  {
    // The range is checked against the wrapper list, so valid positions are 0 to Count - 1.
    if (index < 0 || index >= this.lanes.Count)
    {
      throw new ArgumentOutOfRangeException();
    }

    return lanes[index];
  }

  public ILaneInternal Add(RoadSideTypes Side)
  {
    // Left lanes get positive indices and right lanes negative ones, for example 2 left lanes
    // gives 3 and 2 right lanes gives -3; any other side keeps 5.
    int laneIndex = 5;
    if (Side == RoadSideTypes.RoadSideLeft)
    {
      laneIndex = encapsulatedObject.NrOfLeftLanes + 1;
    }
    else if (Side == RoadSideTypes.RoadSideRight)
    {
      laneIndex = -encapsulatedObject.NrOfRightLanes - 1;
    }

    // Adding is refused once the index would reach 101 or 100 wrappers already exist.
    if (laneIndex < 101 && this.lanes.Count < 100)
    {
      var newLane = new Lane();
      ((IItemHandler<int, Lane>)encapsulatedObject).Insert(laneIndex, newLane);

      // The wrapper is found by reference among those the Add case created while Insert ran; if
      // Insert raised no event, nothing matches and the method throws.
      foreach (LaneAutomation laneAutomation in this.lanes)
      {        
        if (laneAutomation.EncapsulatedObject == newLane)
        {
          return laneAutomation;
        }
      }
    }
    throw new ArgumentOutOfRangeException(); ;
  }

  public bool Remove(RoadSideTypes Side)
  {
    // Removal takes the outermost lane on the chosen side, for example 2 left lanes gives index 2
    // and 2 right lanes gives -2; any other side keeps 5.
    int laneIndex = 5;

    if (Side == RoadSideTypes.RoadSideLeft)
    {
      laneIndex = encapsulatedObject.NrOfLeftLanes;
    }
    else if (Side == RoadSideTypes.RoadSideRight)
    {
      laneIndex = -encapsulatedObject.NrOfRightLanes;
    }


    // The result is true whenever the handler returns a removed lane, and the wrapper is dropped
    // in the Remove case of the event handler.
    return (((IItemHandler<int, Lane>)encapsulatedObject).Remove(laneIndex) != null);
  }

  public ILaneInternal ItemByLaneIndex(int Index)
  {
    // A linear search returns the first wrapper with the requested LaneIndex, not the one at that
    // list position.
    foreach (LaneAutomation lane in this.lanes)
    {
      if (lane.LaneIndex == Index)
      {
        return lane;
      }
    }

    throw new ArgumentOutOfRangeException();
  }

  #endregion
}
