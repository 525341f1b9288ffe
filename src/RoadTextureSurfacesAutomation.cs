/*
 * Keeps a list of automation wrappers in step with a handler of road maps, wrapping only texture
 * maps and exposing them to COM clients as a collection. InitMapCollection fills the list from the
 * handler. Afterwards the collection-changed handler wraps added texture maps and invalidates and
 * drops wrappers whose maps are removed, replaced or reset. Add inserts a new map while that
 * handler is detached and appends the wrapper itself. Each COM member reroutes through the
 * invoker, or checks IsValid inside an AutomationFlag scope before forwarding to the internal
 * interface.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using System.Collections.Specialized;
using Strings = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties.Resources;

#endregion

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// ModelDesk automation interface for RoadTextureSurfaces objects
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IMATextureSurfaces))]
  public class RoadTextureSurfacesAutomation : RoadBaseSurfacesAutomation, IMATextureSurfaces, ITextureSurfacesInternal
  {
    #region Private Member
    /// <summary>
    /// Per-instance invoker consulted by every COM member below, separate from the invokers owned
    /// by the map wrappers in the list.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="handler">RoadSurfaceMap envelopes this object</param>
    public RoadTextureSurfacesAutomation(MapHandler<RoadMapPoint> handler) : base(handler)
    {
    }  
    #endregion


    #region Protected Methods    
    /// <summary>
    /// Searches for the object type Surface in collection and adds it to the list
    /// </summary>
    protected override void InitMapCollection()
    {
      // Each map in the handler is checked by type. Only texture maps get a
      // RoadTextureMapAutomation and any other type is skipped, so the list can be shorter than
      // the handler.
      foreach (Map<RoadMapPoint> map in this.EncapsulatedObject)
      {
        switch (map.Type)
        {
          case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.TextureMap:
            this.BaseMapAutomationList.Add(new RoadTextureMapAutomation((TextureMap<RoadMapPoint>)map));
            break;
        }
      }
    }     
    #endregion

    #region Public Methods
    /// <summary>
    /// Creates a new texture map, inserts it into the map handler and returns its automation object
    /// </summary>
    public object Add()
    {
      // Declared as the base Map type and cast back for the wrapper; the cast cannot fail, since
      // the object was just created as a TextureMap.
      Map<RoadMapPoint> map = new TextureMap<RoadMapPoint>();
      // Every new map gets the same resource string as its name, so several added maps can share a
      // name.
      map.Name = Strings.MapTypesTextureMap;
      BaseMapAutomation<RoadMapPoint> mapAutomation = new RoadTextureMapAutomation((TextureMap<RoadMapPoint>)map);
      RoadMapPoint point = new RoadMapPoint(typeof(TextureMap<RoadMapPoint>));
      if (map != null && mapAutomation != null)
      {
        // The change handler is detached during Insert. If Insert raises an Add notification, the
        // handler would otherwise wrap this map a second time next to mapAutomation.
        this.EncapsulatedObject.CollectionChanged -= new NotifyCollectionChangedEventHandler(Maps_CollectionChanged);
        try
        {
          this.EncapsulatedObject.Insert(point, map);
        }
        finally
        {
          // Reattached in finally, so a failing Insert does not leave the list without change
          // tracking. In that case the exception propagates and no wrapper is listed.
          this.EncapsulatedObject.CollectionChanged += new NotifyCollectionChangedEventHandler(Maps_CollectionChanged);
        }
        // The wrapper is listed only after a successful insert, and the same object is returned,
        // so what the client holds is what the list holds.
        this.BaseMapAutomationList.Add(mapAutomation);
        return mapAutomation;
      }
      return null;
    }
    #endregion

    #region Event Handling
    /// <summary>
    /// Handler for collection changed event
    /// Adds a new object to list or deletes an existing object from list
    /// </summary>
    /// <param name="e">event argument with changed action property</param>
    protected override void Maps_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // Keeps BaseMapAutomationList aligned with the handler for each kind of change. Move and any
      // other action match no case and change nothing.
      switch (e.Action)
      {
        case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
          // Only texture maps among the new items are wrapped, matching InitMapCollection.
          foreach (Map<RoadMapPoint> item in e.NewItems)
          {
            switch (item.Type)
            {
              case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.TextureMap:
                this.BaseMapAutomationList.Add(new RoadTextureMapAutomation((TextureMap<RoadMapPoint>)item));
                break;
            }
          }
          break;
        case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
          // hier wird sofort in dem Objekt gelöscht und Events gefeuert ...
          // .. muss getrennt suchen
          foreach (Map<RoadMapPoint> map in e.OldItems)
          {
            // Wrappers are matched by start point (CompareTo equal to zero) and map type, not by
            // reference. Only the first match per removed map is taken, so if two wrappers share
            // start point and type, one stays.
            foreach (BaseMapAutomation<RoadMapPoint> item in this.BaseMapAutomationList)
            {
              if (item.EncapsulatedObject.StartPoint.CompareTo(map.StartPoint) == 0 && item.EncapsulatedObject.Type == map.Type)
              {
                // The loop is left right after Remove, so enumeration never continues over the
                // list it has just changed. The dropped wrapper is invalidated, so its COM members
                // throw COMException from then on.
                this.BaseMapAutomationList.Remove(item);
                item.IsValid = false;
                break;
              }
            }
        }          
        break;
        case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
          {
            // Only the first new and the first old item are read; a Replace carrying several items
            // updates just one wrapper.
            Map<RoadMapPoint> newMap = (Map<RoadMapPoint>)e.NewItems[0];
            Map<RoadMapPoint> oldMap = (Map<RoadMapPoint>)e.OldItems[0];
            foreach (BaseMapAutomation<RoadMapPoint> item in this.BaseMapAutomationList)
            {
              // Same matching as for Remove, applied to the old map before the new map is wrapped
              // below.
              if (item.EncapsulatedObject.StartPoint.CompareTo(oldMap.StartPoint) == 0 && item.EncapsulatedObject.Type == oldMap.Type)
              {
                this.BaseMapAutomationList.Remove(item);
                item.IsValid = false;
                break;
              }
            }
            // The replacing map is wrapped only if it is a texture map; otherwise the old wrapper
            // is dropped with no successor.
            switch (newMap.Type)
            {
              case torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.MapTypes.TextureMap:
                this.BaseMapAutomationList.Add(new RoadTextureMapAutomation((TextureMap<RoadMapPoint>)newMap));
                break;
            }
            break;
          }
        case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
          // Every wrapper is invalidated before the list is cleared, so none of the objects handed
          // out earlier stays usable through COM.
          foreach (BaseMapAutomation<RoadMapPoint> item in this.BaseMapAutomationList)
          {
            item.IsValid = false;
          }          
          this.BaseMapAutomationList.Clear();
          break;
      }
    }

    #endregion

    #region IMATextureSurfaces2 Members

    /// <summary>
    /// Returns the number of elements in the collection
    /// </summary>
    int IMATextureSurfaces.Count
    {
      [return: MarshalAs(UnmanagedType.SysInt, SizeParamIndex=0)] 
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The binding names IMATextureSurfaces; renaming the interface or namespace without this
          // string makes CreateDelegate throw instead of rerouting.
          STAInvoker.STACallWrapper<int> funcDelegate = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATextureSurfaces.get_Count");
          return m_STAInvoker.Call<int>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              // The validity check applies to this collection wrapper, not to the map wrappers it
              // contains.
              return ((ITextureSurfacesInternal)this).Count;
            }
            else
            {
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
    }

    /// <summary>
    /// Adds a new element to the collection
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)] 
    object IMATextureSurfaces.Add()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object> funcDelegate = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATextureSurfaces.Add");
        return m_STAInvoker.Call<object>(funcDelegate);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((ITextureSurfacesInternal)this).Add();
          }
          else
          {
            throw new COMException("Object is invalid.");
          }  
        }
      }
    }

    /// <summary>
    /// Returns an enumerator object
    /// </summary>
    IEnumerator IMATextureSurfaces.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IEnumerator> funcDelegate = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATextureSurfaces.GetEnumerator");
        return m_STAInvoker.Call<IEnumerator>(funcDelegate);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          if (IsValid)
          {
            // The enumerator is obtained while the flag scope is open, but the client uses it
            // after the scope has closed.
            return ((ITextureSurfacesInternal)this).GetEnumerator();
          }
          else
          {
            throw new COMException("Object is invalid.");
          }  
        }
      }
    }

    /// <summary>
    /// Returns the selected object
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)] 
    object IMATextureSurfaces.Item(object Variable)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object,object> funcDelegate = (STAInvoker.STACallWrapper<object,object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATextureSurfaces.Item");
        return m_STAInvoker.Call<object,object>(funcDelegate, Variable);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((ITextureSurfacesInternal)this).Item(Variable);
          }
          else
          {
            throw new COMException("Object is invalid.");
          }  
        }
      }
    }

    /// <summary>
    /// Removes an object in the collection
    /// </summary>
    /// <param name="Surface">Object to delete</param>
    bool IMATextureSurfaces.Remove([MarshalAs(UnmanagedType.Interface)] object Surface)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool,object> funcDelegate = (STAInvoker.STACallWrapper<bool,object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATextureSurfaces.Remove");
        return m_STAInvoker.Call<bool,object>(funcDelegate, Surface);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          if (IsValid)
          {
            // The client's object is forwarded as received, and the bool result of the internal
            // Remove is returned unchanged.
            return ((ITextureSurfacesInternal)this).Remove(Surface);
          }
          else
          {
            throw new COMException("Object is invalid.");
          }  
        }
      }
    }

    #endregion  
  }
}
