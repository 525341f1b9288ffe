/*
 * Exposes a collection of additional height-profile surface maps to COM automation and keeps a
 * list of wrapper objects in step with the underlying Maps collection. Add creates a map and its
 * wrapper together, and inserts the map while the change handler is detached. The
 * collection-change handler adds, removes, replaces or invalidates wrappers when maps change
 * through other paths, and InitMapCollection builds wrappers for maps already in Maps. Each
 * explicit COM member re-dispatches itself through the STA invoker when needed, holds an
 * AutomationFlag for the call, and throws a COMException once the collection is invalid.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Data;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  [ClassInterface(ClassInterfaceType.None), ComVisible(true),
   ComDefaultInterface(typeof(IMAAdditionalHeightProfileSurfaces))]
  public class AdditionalHeightProfileSurfacesAutomation :
    BaseSurfacesAutomation,
    IAdditionalHeightProfileSurfacesInternal,
    IMAAdditionalHeightProfileSurfaces
    
  {

    #region members
    /// <summary>
    /// Every COM-facing member asks this invoker whether it is on the wrong thread, and if so
    /// passes a delegate to itself through it.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion

    #region constructor

    public AdditionalHeightProfileSurfacesAutomation(BaseMapHandler BaseMapHandler)
      : base(BaseMapHandler)
    {
    }

    #endregion

    #region ModelDesk like Interface

    /// <summary>
    /// Each known Type selects a map class, its wrapper class and a MapPoint keyed by that map
    /// class. For example, mtSine gives a HeightSineMap wrapped by SinusoidalMapAutomation. Any
    /// other Type leaves all three null, so Maps is left unchanged and null is returned.
    /// </summary>
    public object Add(HeightBasedSurfaceTypes Type)
    {
      BaseMap tempBaseMap = null;
      BaseMapAutomation tempBaseMapAutomation = null;
      MapPoint tempMapPoint = null;
      switch (Type)
      {
        case HeightBasedSurfaceTypes.mtBrakeImpact:
          tempBaseMap = new HeightMap();
          tempBaseMapAutomation = new CustomHeightMapAutomation((HeightMap)tempBaseMap);
          tempMapPoint = new MapPoint(typeof(HeightMap));
          break;

        case HeightBasedSurfaceTypes.mtSine:
          tempBaseMap = new HeightSineMap();
          tempBaseMapAutomation = new SinusoidalMapAutomation((HeightSineMap)tempBaseMap);
          tempMapPoint = new MapPoint(typeof(HeightSineMap));
          break;

        case HeightBasedSurfaceTypes.mtTrapezoid:
          tempBaseMap = new TrapezoidHeightMap();
          tempBaseMapAutomation = new TrapezoidalMapAutomation((TrapezoidHeightMap)tempBaseMap);
          tempMapPoint = new MapPoint(typeof(TrapezoidHeightMap));
          break;
      }

      // tempMapPoint is not tested here because every case that sets the other two also sets it.
      if ((tempBaseMap != null) && (tempBaseMapAutomation != null))
      {
        // The handler is detached because its Add branch would build a second wrapper for this
        // same map. The finally block reattaches it even if Insert throws, and in that case the
        // exception skips the wrapper registration below.
        Maps.CollectionChanged -= m_Maps_CollectionChanged;
        try
        {
          Maps.Insert(tempMapPoint, tempBaseMap);
        }
        finally
        {
          Maps.CollectionChanged += m_Maps_CollectionChanged;
        }
        // The wrapper is registered only after Insert succeeds, and the caller gets this same
        // instance back.
        BaseMapAutomationList.Add(tempBaseMapAutomation);

        return tempBaseMapAutomation;
      }

      return null;
    }

    #endregion

    #region overrides

    /// <summary>
    /// Maps whose Type is not one of these three get no wrapper. The direct casts throw if a map's
    /// class does not match its Type.
    /// </summary>
    protected override void InitMapCollection()
    {

      foreach (BaseMap tempItem in Maps)
        switch (tempItem.Type)
        {

          case MapTypes.mtCustom:
            BaseMapAutomationList.Add(new CustomHeightMapAutomation((HeightMap)tempItem));
            break;

          case MapTypes.mtSine:
            BaseMapAutomationList.Add(new SinusoidalMapAutomation((HeightSineMap)tempItem));
            break;

          case MapTypes.mtTrapezoid:
            BaseMapAutomationList.Add(new TrapezoidalMapAutomation((TrapezoidHeightMap)tempItem));
            break;
        }
    }

    /// <summary>
    /// Move is not handled, so reordering Maps leaves the wrapper list as it is.
    /// </summary>
    protected override void m_Maps_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {

      switch (e.Action)
      {
        case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
          // Unlike InitMapCollection, these use 'as', so a map whose class does not match its Type
          // reaches the wrapper constructor as null.
          foreach (BaseMap tempItem in e.NewItems)
          {
            switch (tempItem.Type)
            {
              case MapTypes.mtCustom:
                BaseMapAutomationList.Add(new CustomHeightMapAutomation(tempItem as HeightMap));
                break;

              case MapTypes.mtSine:
                BaseMapAutomationList.Add(new SinusoidalMapAutomation(tempItem as HeightSineMap));
                break;

              case MapTypes.mtTrapezoid:
                BaseMapAutomationList.Add(new TrapezoidalMapAutomation(tempItem as TrapezoidHeightMap));
                break;
            }
          }
          break;

        case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:

          foreach (BaseMap tempItem in e.OldItems)
          {

            // Wrappers are matched by start point and map type, not by reference, and only the
            // first match is removed for each old item. The break ends the loop right after
            // Remove, so enumeration does not go on over the changed list.
            foreach (BaseMapAutomation tempAutomation in BaseMapAutomationList)
            {
              if ((tempAutomation.MapToWrap.StartPoint.CompareTo(tempItem.StartPoint) == 0)
                && (tempAutomation.MapToWrap.Type == tempItem.Type)
                )
              {
                BaseMapAutomationList.Remove(tempAutomation);
                // The detached wrapper is flagged invalid because its map is no longer in Maps.
                tempAutomation.IsValid = false;
                break;
              }
            }
          } //foreach oldItem

          break;

        case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:

          {
            // Only the first entry of NewItems and OldItems is used, so a Replace of several items
            // updates one wrapper.
            BaseMap newItem = (BaseMap)e.NewItems[0];
            BaseMap oldItem = (BaseMap)e.OldItems[0];

            foreach (BaseMapAutomation tempAutomation in BaseMapAutomationList)
            {
              if ((tempAutomation.MapToWrap.StartPoint.CompareTo(oldItem.StartPoint) == 0)
                && (tempAutomation.MapToWrap.Type == oldItem.Type)
                )
              {

                BaseMapAutomationList.Remove(tempAutomation);
                tempAutomation.IsValid = false;
                break;
              }
            }

            // A wrapper for the new map is added even if no wrapper matched the old one. The
            // default case adds none for unknown types.
            switch (newItem.Type)
            {

              case MapTypes.mtCustom:
                BaseMapAutomationList.Add(new CustomHeightMapAutomation(newItem as HeightMap));
                break;

              case MapTypes.mtSine:
                BaseMapAutomationList.Add(new SinusoidalMapAutomation(newItem as HeightSineMap));
                break;

              case MapTypes.mtTrapezoid:
                BaseMapAutomationList.Add(new TrapezoidalMapAutomation(newItem as TrapezoidHeightMap));
                break;

              default:
                break;


            }

          }
          break;
      // Every wrapper is invalidated before the list is cleared. Nothing is rebuilt here from the
      // current Maps.
      case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:

        foreach (BaseMapAutomation tempAutomation in BaseMapAutomationList)
        {
          tempAutomation.IsValid = false;
        }
        BaseMapAutomationList.Clear();
        break;
    }
  }

    #endregion

    #region IMAAdditionalHeightProfileSurfaces Members

    /// <summary>
    /// When InvokeRequired, the getter calls itself again through the invoker and returns that
    /// result, so the code below runs only on the invoker's thread.
    /// </summary>
    int IMAAdditionalHeightProfileSurfaces.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> _delegate = new STAInvoker.STACallWrapper<int>(() => ((IMAAdditionalHeightProfileSurfaces)this).Count);
          return m_STAInvoker.Call<int>(_delegate);
        }

        // The flag lives for the using block, so it covers the internal call and also the throw
        // path.
        using (AutomationFlag automationRunning = new AutomationFlag(true))
        {
          if (IsValid)
            return ((IAdditionalHeightProfileSurfacesInternal)this).Count;
          else
            throw new COMException("Object is invalid.");
        }
      }
    }


    /// <summary>
    /// Variable goes unchanged to the internal Item, so how it is interpreted as a key is decided
    /// there.
    /// </summary>
    object IMAAdditionalHeightProfileSurfaces.Item(object Variable)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object, object> _delegate = new STAInvoker.STACallWrapper<object, object>(((IMAAdditionalHeightProfileSurfaces)this).Item);
        return m_STAInvoker.Call<object, object>(_delegate, Variable);
      }

      using (AutomationFlag automationRunning = new AutomationFlag(true))
      {
        if (IsValid)
          return ((IAdditionalHeightProfileSurfacesInternal)this).Item(Variable);
        else
          throw new COMException("Object is invalid.");
      }

    }

    /// <summary>
    /// The enumerator is created on the invoker's thread. Only its creation is guarded by the
    /// validity check.
    /// </summary>
    IEnumerator IMAAdditionalHeightProfileSurfaces.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IEnumerator> _delegate = new STAInvoker.STACallWrapper<IEnumerator>(((IMAAdditionalHeightProfileSurfaces)this).GetEnumerator);
        return m_STAInvoker.Call<IEnumerator>(_delegate);
      }

      using (AutomationFlag automationRunning = new AutomationFlag(true))
      {
        if (IsValid)
          return ((IAdditionalHeightProfileSurfacesInternal)this).GetEnumerator();
        else
          throw new COMException("Object is invalid.");
      }

    }

    /// <summary>
    /// This COM entry reaches creation through the internal interface. Validity is checked only
    /// after the thread switch.
    /// </summary>
    object IMAAdditionalHeightProfileSurfaces.Add(HeightBasedSurfaceTypes Type)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object, HeightBasedSurfaceTypes> _delegate = new STAInvoker.STACallWrapper<object, HeightBasedSurfaceTypes>(((IMAAdditionalHeightProfileSurfaces)this).Add);
        return m_STAInvoker.Call<object, HeightBasedSurfaceTypes>(_delegate, Type);
      }

      using (AutomationFlag automationRunning = new AutomationFlag(true))
      {
        if (IsValid)
          return ((IAdditionalHeightProfileSurfacesInternal)this).Add(Type);
        else
          throw new COMException("Object is invalid.");
      }

    }

    /// <summary>
    /// A call that arrives off-thread is re-dispatched with the same Surface argument, and the bool
    /// result is passed back unchanged.
    /// </summary>
    bool IMAAdditionalHeightProfileSurfaces.Remove(object Surface)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> _delegate = new STAInvoker.STACallWrapper<bool, object>(((IMAAdditionalHeightProfileSurfaces)this).Remove);
        return m_STAInvoker.Call<bool, object>(_delegate, Surface);
      }

      using (AutomationFlag automationRunning = new AutomationFlag(true))
      {
        if (IsValid)
          return ((IAdditionalHeightProfileSurfacesInternal)this).Remove(Surface);
        else
          throw new COMException("Object is invalid.");
      }
    }

    #endregion
  }
}
