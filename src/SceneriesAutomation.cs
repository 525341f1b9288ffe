using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// The sequence of scenery segments of a scene road. COM wrapper around EnvironmentSectionHandler.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(true),
   System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None),
   System.Runtime.InteropServices.ComDefaultInterface(typeof(IMASceneries))]
  public class SceneriesAutomation : ValidElement, IMASceneries, ISceneriesInternal
  {
    /// <summary>
    /// Stores the encapsulated object.
    /// </summary>
    private EnvironmentSectionHandler encapsulatedObject;

    /// <summary>
    /// List of scenery sections.
    /// </summary>
    private ObservableCollection<ActiveSceneryAutomation> sceneries;

    /// <summary>
    /// STA invoker object for multi-threading.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Initializes a new instance of the <see cref="SceneriesAutomation" /> class.
    /// </summary>
    /// <param name="handler">Handling the encapsulated object.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Argument <c>handler</c> has a null reference.
    /// </exception>
    public SceneriesAutomation(EnvironmentSectionHandler handler)
    {
      if (handler == null)
      {
        throw new ArgumentNullException(nameof(handler));
      }

      this.encapsulatedObject = handler;

      // Register for collection changes of the EnvironmentSectionHandler
      this.encapsulatedObject.CollectionChanged += this.EncapsulatedObjectCollectionChanged;

      this.sceneries = new ObservableCollection<ActiveSceneryAutomation>();

      // Iterate though all EnvironmentSections in the road
      foreach (EnvironmentSection section in this.encapsulatedObject)
      {
        // Sections without a Next are not exposed to automation, so wrapper indices can differ
        // from handler indices; Remove and the collection change handler rely on this offset.
        if (section.Next == null)
        {
          continue;
        }

        ActiveSceneryAutomation active = new ActiveSceneryAutomation(section, this.encapsulatedObject);

        this.sceneries.Add(active);
      }
    }

    /// <summary>
    /// Gets the number of elements that are contained in the collection.
    /// </summary>
    int IMASceneries.Count
    {
      get
      {
        if (this.m_STAInvoker.InvokeRequired)
        {
          // The delegate is bound by the explicit interface method name, so renaming the interface
          // or its namespace breaks cross-thread calls at run time. The call re-enters this getter
          // on the STA thread, where InvokeRequired is false.
          STACallWrapper<int> stacw = (STACallWrapper<int>)Delegate.CreateDelegate(typeof(STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.get_Count");
          return this.m_STAInvoker.Call(stacw);
        }
        else
        {
          // The flag covers only the STA-thread branch, because the marshalled call comes back
          // through this same branch.
          using (new torneTec.Common.Automation.AutomationFlag(true))
          {
            if (this.IsValid)
            {
              return ((ISceneriesInternal)this).Count;
            }
            else
            {
              throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
          }
        }
      }
    }

    /// <summary>
    /// Adds a scenery section at the actual end of the scenery array.
    /// </summary>
    /// <param name="Type">The type of the scenery section (SceneryTypes).</param>
    /// <returns>The new added element <see cref="IMAScenery" />.</returns>
    IMAScenery IMASceneries.Add(object Type)
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IMAScenery, object> stacw = (STACallWrapper<IMAScenery, object>)Delegate.CreateDelegate(typeof(STACallWrapper<IMAScenery, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.Add");
        return this.m_STAInvoker.Call(stacw, Type);
      }
      else
      {
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return (IMAScenery)((ISceneriesInternal)this).Add(Type);
          }
          else
          {
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object.</returns>
    IEnumerator IMASceneries.GetEnumerator()
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IEnumerator> stacw = (STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.GetEnumerator");
        return this.m_STAInvoker.Call(stacw);
      }
      else
      {
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return ((ISceneriesInternal)this).GetEnumerator();
          }
          else
          {
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Adds a scenery section behind the section that is at the given index.
    /// </summary>
    /// <param name="Index">The index (zero-based).</param>
    /// <param name="Type">The type of the scenery section.</param>
    /// <returns>The newly inserted element.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Type</c> has an invalid value.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Index</c> is out of range.-or-The scenery could not be inserted.
    /// </exception>
    IMAScenery IMASceneries.InsertAfter(int Index, object Type)
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IMAScenery, int, object> stacw = (STACallWrapper<IMAScenery, int, object>)Delegate.CreateDelegate(typeof(STACallWrapper<IMAScenery, int, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.InsertAfter");
        return this.m_STAInvoker.Call(stacw, Index, Type);
      }
      else
      {
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return (IMAScenery)((ISceneriesInternal)this).InsertAfter(Index, Type);
          }
          else
          {
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Gets a scenery section at the given index.
    /// </summary>
    /// <param name="Index">The index of the scenery section (zero-based).</param>
    /// <returns>The scenery section.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Index</c> is out of range.
    /// </exception>
    IMAScenery IMASceneries.Item(int Index)
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IMAScenery, int> stacw = (STACallWrapper<IMAScenery, int>)Delegate.CreateDelegate(typeof(STACallWrapper<IMAScenery, int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.Item");
        return this.m_STAInvoker.Call(stacw, Index);
      }
      else
      {
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return (IMAScenery)((ISceneriesInternal)this).Item(Index);
          }
          else
          {
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the array of scenery sections.
    /// If the actual element is the last remaining element of the array, a new scenery section is added by this automation
    /// object.
    /// </summary>
    /// <param name="Value">The scenery element to remove.</param>
    /// <returns>Returns true if the element is successfully removed. Otherwise false.</returns>
    bool IMASceneries.Remove(object Value)
    {
      if (this.m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<bool, object> stacw = (STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASceneries.Remove");
        return this.m_STAInvoker.Call(stacw, Value);
      }
      else
      {
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
          {
            return ((ISceneriesInternal)this).Remove(Value);
          }
          else
          {
            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Disables this element.
    /// </summary>
    protected override void DisableElement()
    {
      // Invalidates every child wrapper before unsubscribing, so no script can reach a section
      // through this collection after it is disabled.
      foreach (ActiveSceneryAutomation active in this.sceneries)
      {
        active.IsValid = false;
      }

      // Unsubscribing is required, otherwise the handler keeps this object alive and keeps
      // updating a disabled wrapper list.
      this.encapsulatedObject.CollectionChanged -= this.EncapsulatedObjectCollectionChanged;
      this.encapsulatedObject = null;
    }

    /// <summary>
    /// Called when the scenery type is changed.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments <see cref="ChangeSceneryTypeEventArgs" />.</param>
    private void ChangeTypeEventHandler(object sender, ChangeSceneryTypeEventArgs e)
    {
      int typeIndex = 0;

      // If the sender's section is not found, typeIndex stays 0 and the first section is changed.
      for (int i = 0; i < this.encapsulatedObject.Count; ++i)
      {
        if (((ActiveSceneryAutomation)sender).EncapsulatedObject == this.encapsulatedObject[i])
        {
          typeIndex = i;
          break;
        }
      }

      this.encapsulatedObject.ChangeType(typeIndex, e.Type);

      // Set settlement type
      if (this.encapsulatedObject[typeIndex].Type == EnvironmentSectionTypes.PredefinedSettlement)
      {
        ((ESPredefinedSettlement)this.encapsulatedObject[typeIndex]).SettlementType = e.SettlementType;
      }
    }

    /// <summary>
    /// Called when the encapsulated object changed.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments of the changed object.</param>
    private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      int index;

      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          index = e.NewStartingIndex;

          // New sections without Next get no wrapper and do not advance the index, so the
          // remaining wrappers stay contiguous.
          foreach (EnvironmentSection section in e.NewItems)
          {
            if (section.Next == null)
            {
              continue;
            }

            ActiveSceneryAutomation active = new ActiveSceneryAutomation(section, this.encapsulatedObject);

            this.sceneries.Insert(index, active);
            ++index;
          }

          break;

        case NotifyCollectionChangedAction.Remove:
          index = e.OldStartingIndex;

          foreach (EnvironmentSection section in e.OldItems)
          {
            // Removal always happens at the same index, because each RemoveAt shifts the following
            // wrappers down. Removed sections that have no wrapper (the one without Next) lie past
            // the end of the list and are skipped.
            if (index >= this.Count)
            {
              continue;
            }

            // The wrapper is invalidated before it leaves the list so that scripts still holding
            // it get "Object is invalid." instead of acting on a detached section.
            this.sceneries[index].IsValid = false;
            this.sceneries.RemoveAt(index);
          }

          break;

        case NotifyCollectionChangedAction.Move:
          this.sceneries.Move(e.OldStartingIndex, e.NewStartingIndex);
          break;

        case NotifyCollectionChangedAction.Replace:
          // Only the first replacing item is applied; the existing wrapper is kept and rebound, so
          // script references to it stay valid.
          this.sceneries[e.OldStartingIndex].ChangeObject((EnvironmentSection)e.NewItems[0]);
          break;

        case NotifyCollectionChangedAction.Reset:
          // Every wrapper is invalidated before clearing so none can be used after the reset. The
          // wrappers are then rebuilt from the sections the handler holds now.
          foreach (ActiveSceneryAutomation active in this.sceneries)
          {
            active.IsValid = false;
          }

          this.sceneries.Clear();

          foreach (EnvironmentSection section in this.encapsulatedObject)
          {
            if (section.Next == null)
            {
              continue;
            }

            this.sceneries.Add(new ActiveSceneryAutomation(section, this.encapsulatedObject));
          }

          break;
      }
    }

    #region ISceneriesInternal Members

    /// <summary>
    /// Activates the scenery section depending on the type passed as string.
    /// </summary>
    /// <param name="type">THe type of the scenery section to activate.</param>
    /// <returns>
    /// The activated scenery section corresponding the type passed as string.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>type</c> is not a valid scenery type.
    /// </exception>
    private EnvironmentSection ActivateString(string type)
    {
      SceneryTypesInternal newSceneryType;

      // Parsing ignores case, so "highway" and "Highway" both work. Any parsed value without its
      // own branch falls through to a highway section.
      if (Enum.TryParse(type, true, out newSceneryType))
      {
        if (newSceneryType == SceneryTypesInternal.Alley)
        {
          return new ESPredefinedAlley();
        }
        else if (newSceneryType == SceneryTypesInternal.Bridge)
        {
          return new ESBridge();
        }
        else if (newSceneryType == SceneryTypesInternal.Batter)
        {
          return new ESBatter();
        }
        else if (newSceneryType == SceneryTypesInternal.CountryRoad)
        {
          return new ESPredefinedCountryRoad();
        }
        else if (newSceneryType == SceneryTypesInternal.Settlement)
        {
          return new ESPredefinedSettlement();
        }
        else
        {
          return new ESPredefinedHighway();
        }
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets the number of elements that are contained in the collection.
    /// </summary>
    public int Count
    {
      get { return this.sceneries.Count; }
    }

    /// <summary>
    /// Gets the item at the given index.
    /// </summary>
    /// <param name="index">The index of the element.</param>
    /// <returns>The search element.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Index</c> is out of range.
    /// </exception>
    public ISceneryInternal Item(int index)
    {
      // A negative index or one at or past Count throws instead of returning null, so COM callers
      // get an error.
      return (index < 0 || index >= this.sceneries.Count) ? throw new ArgumentOutOfRangeException() : this.sceneries[index];
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object.</returns>
    public IEnumerator GetEnumerator()
    {
      // The wrapper is built over the live list; changing the road while enumerating can make the
      // underlying enumerator throw.
      return new GenericEnumeratorWrapper(this.sceneries.GetEnumerator());
    }

    /// <summary>
    /// Appends a scenery section at the end of the scenery array.
    /// </summary>
    /// <param name="Type">
    /// The type of the scenery element as SceneryTypes or as string
    /// (Highway, CountryRoad, Settlement or Alley).
    /// </param>
    /// <returns>The newly inserted element.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Type</c> has an invalid value.
    /// </exception>
    public ISceneryInternal Add(object Type)
    {
      EnvironmentSection section = null;

      if (Type is string)
      {
        section = this.ActivateString(Type as string);
      }
      else if (Type is int)
      {
        int typeIndex = (int)Type;
        // Ints are mapped through the enum names, so an undefined number gives null, leaves
        // section null and ends in ArgumentOutOfRangeException below.
        string enumTypeName = Enum.GetName(typeof(SceneryTypesInternal), typeIndex);

        if (enumTypeName != null && !enumTypeName.Equals(string.Empty))
        {
          section = this.ActivateString(enumTypeName);
        }
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }

      if (section == null)
      {
        throw new ArgumentOutOfRangeException();
      }

      // Names are numbered from one after the current wrapper count, e.g. with 3 sections the new
      // one is "Scenery section 4". Names are not guaranteed unique after removals.
      section.Name = $"Scenery section {this.Count + 1}";
      this.encapsulatedObject.Add(section);

      // The handler's CollectionChanged event has already inserted the wrapper synchronously by
      // this point, so the new section is expected to be the last wrapper; anything else is
      // reported as a failed insertion.
      return this.sceneries.Last().EncapsulatedObject == section ? this.sceneries.Last() : throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Inserts a scenery section at the given index.
    /// </summary>
    /// <param name="Index">The insertion index.</param>
    /// <param name="Type">The type of the inserted scenery section.</param>
    /// <returns>The newly inserted element.</returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Type</c> has an invalid value.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Argument <c>Index</c> is out of range.-or-The insertion index is within settlement area.
    /// </exception>
    public ISceneryInternal InsertAfter(int Index, object Type)
    {
      // Index must address an existing wrapper, 0 to Count - 1; the new section goes behind it, at
      // position Index + 1.
      if (Index >= this.Count || Index < 0)
      {
        throw new ArgumentOutOfRangeException();
      }

      EnvironmentSection section = null;

      if (Type is string)
      {
        section = this.ActivateString(Type as string);
      }
      else if (Type is int)
      {
        int typeIndex = (int)Type;
        string enumTypeName = Enum.GetName(typeof(SceneryTypesInternal), typeIndex);
        if (enumTypeName != null && !enumTypeName.Equals(string.Empty))
        {
          section = this.ActivateString(enumTypeName);
        }
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }

      if (section == null)
      {
        throw new ArgumentOutOfRangeException();
      }

      // The name is based on the 1-based position of the new section, e.g. Index 0 gives "Scenery
      // section 2".
      section.Name = $"Scenery section {Index + 2}";
      this.encapsulatedObject.Insert(Index + 1, section);

      // The wrapper list is refilled by EncapsulatedObjectCollectionChanged during the Insert call
      // above, so the new wrapper is looked up by its encapsulated section rather than by index.
      foreach (ActiveSceneryAutomation scenery in this.sceneries)
      {
        if (section == scenery.EncapsulatedObject)
        {
          return scenery;
        }
      }

      throw new ArgumentOutOfRangeException("Could not insert scenery.");
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the array of scenery sections.
    /// If the actual element is the last remaining element of the array, a new scenery section is added by this automation
    /// object.
    /// </summary>
    /// <param name="Value">The scenery element to remove.</param>
    /// <returns>Returns true if the element is successfully removed. Otherwise false.</returns>
    public bool Remove(object Value)
    {
      if (Value is ActiveSceneryAutomation)
      {
        ActiveSceneryAutomation castedValue = Value as ActiveSceneryAutomation;
        // The section Index is converted to a handler position by subtracting one, which matches
        // the wrapper list only while the skipped section sits at the end.
        return this.encapsulatedObject.Remove(castedValue.EncapsulatedObject.Index - 1) != null ? true : false;
      }
      else if (Value is int)
      {
        int index = (int)Value;
        // An int Value is treated as a wrapper index and is not range checked, so an out-of-range
        // number throws from the list indexer instead of returning false.
        return this.encapsulatedObject.Remove(this.sceneries[index].EncapsulatedObject.Index - 1) != null ? true : false;
      }

      return false;
    }

    #endregion ISceneriesInternal Members
  }
}
