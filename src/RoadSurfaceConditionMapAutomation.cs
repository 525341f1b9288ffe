/*
 * Exposes a road tire map to COM automation clients through IMARoadSurfaceConditionMap, forwarding
 * each property and AddAlias to the internal interfaces this class implements or inherits. Every
 * COM member follows the same path. If m_STAInvoker reports that an invoke is required, the call
 * is re-entered through the invoker with a delegate bound to that same member. Otherwise it runs
 * inside an AutomationFlag scope and goes on only while IsValid is true, throwing a COMException
 * if not. A reference point wrapper is built once from the map's start point and is invalidated
 * together with the map in DisableElement.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// Interface to access a road TireMap in ModelDesk.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IMARoadSurfaceConditionMap))]
  [ComVisible(true)]
  public class RoadSurfaceConditionMapAutomation : SurfaceConditionMapAutomation<RoadMapPoint>,
    IMARoadSurfaceConditionMap, IRoadSurfaceMapInternal
  {
    /// <summary>
    /// Created once in the constructor and handed out unchanged by ReferencePoint, so every caller
    /// gets the same wrapper instance until DisableElement marks it invalid.
    /// </summary>
    private RoadReferencePointAutomation roadReferencePointAutomation;

    /// <summary>
    /// Each instance owns its own invoker, and every COM member checks its InvokeRequired before
    /// doing any work.
    /// </summary>
    private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

    #region IMARoadSurfaceConditionMap

    /// <summary>
    /// Readable and writable on the COM side, with the value stored through
    /// ISurfaceConditionMapInternal.Length; no range check is done here, so any double, including
    /// zero or a negative value, reaches the internal setter.
    /// </summary>
    double IMARoadSurfaceConditionMap.Length
    {
      get
      {
        // The delegate is bound by the member's full explicit-interface metadata name, so renaming
        // the interface or its namespace without updating this string makes
        // Delegate.CreateDelegate throw ArgumentException when the call is made.
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<double>((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_Length"));
        // The flag lives only for the using block and is disposed even when the invalid-object
        // COMException is thrown.
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return ((ISurfaceConditionMapInternal)this).Length;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The setter passes value along with the delegate so the re-entered set_Length receives
          // the same argument; nothing is returned to the caller.
          this.m_STAInvoker.Call<double>((torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.set_Length"), value);
        }
        else
        {
          using (new torneTec.Common.Automation.AutomationFlag(true))
          {
            if (this.IsValid)
              ((ISurfaceConditionMapInternal)this).Length = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Unlike the other properties, Name is read and written through IRoadSurfaceMapInternal rather
    /// than ISurfaceConditionMapInternal.
    /// </summary>
    string IMARoadSurfaceConditionMap.Name
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<string>((torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_Name"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return ((IRoadSurfaceMapInternal)this).Name;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          this.m_STAInvoker.Call<string>((torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.set_Name"), value);
        }
        else
        {
          using (new torneTec.Common.Automation.AutomationFlag(true))
          {
            if (this.IsValid)
              ((IRoadSurfaceMapInternal)this).Name = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Read-only on the COM side; it returns the wrapper from the public ReferencePoint property
    /// cast to the COM interface, so clients receive the same object each time.
    /// </summary>
    IMARoadReferencePointBasic IMARoadSurfaceConditionMap.ReferencePoint
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<IMARoadReferencePointBasic>((torneTec.Common.Automation.STAInvoker.STACallWrapper<IMARoadReferencePointBasic>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMARoadReferencePointBasic>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_ReferencePoint"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Get and set both forward to ISurfaceConditionMapInternal.TireParameter with the same enum
    /// type, so no conversion takes place in either direction.
    /// </summary>
    TireParameterTypesInternal IMARoadSurfaceConditionMap.TireParameter
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<TireParameterTypesInternal>((torneTec.Common.Automation.STAInvoker.STACallWrapper<TireParameterTypesInternal>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<TireParameterTypesInternal>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_TireParameter"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return ((ISurfaceConditionMapInternal)this).TireParameter;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          this.m_STAInvoker.Call<TireParameterTypesInternal>((torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.set_TireParameter"), value);
        }
        else
        {
          using (new torneTec.Common.Automation.AutomationFlag(true))
          {
            if (this.IsValid)
              ((ISurfaceConditionMapInternal)this).TireParameter = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Only a getter is exposed, so the surface type cannot be changed through this interface.
    /// </summary>
    FrictionBasedSurfaceTypes IMARoadSurfaceConditionMap.Type
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<FrictionBasedSurfaceTypes>((torneTec.Common.Automation.STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_Type"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return ((ISurfaceConditionMapInternal)this).Type;
          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern as Length: forwarded to ISurfaceConditionMapInternal.Width with no checks on
    /// the value here.
    /// </summary>
    double IMARoadSurfaceConditionMap.Width
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<double>((torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.get_Width"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return ((ISurfaceConditionMapInternal)this).Width;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          this.m_STAInvoker.Call<double>((torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.set_Width"), value);
        }
        else
        {
          using (new torneTec.Common.Automation.AutomationFlag(true))
          {
            if (this.IsValid)
              ((ISurfaceConditionMapInternal)this).Width = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Uses the two-type-parameter wrapper so both PropertyName and the bool result travel through
    /// the invoker; the work is done by the IBaseAliasElementInternal implementation, whose result
    /// is returned unchanged.
    /// </summary>
    bool IMARoadSurfaceConditionMap.AddAlias(string PropertyName)
    {
      if (m_STAInvoker.InvokeRequired)
        return this.m_STAInvoker.Call<bool, string>((torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadSurfaceConditionMap.AddAlias"), PropertyName);
      using (new torneTec.Common.Automation.AutomationFlag(true))
      {
        if (this.IsValid)
          return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
        throw new COMException("Object is invalid.");
      }
    }
    #endregion

    #region constructor
    /// <summary>
    /// The map goes to the base class first, then is cast to Map&lt;RoadMapPoint&gt; to read
    /// StartPoint, which anchors the reference point wrapper.
    /// </summary>
    public RoadSurfaceConditionMapAutomation(TireMap<RoadMapPoint> map) : base(map)
    {
      this.roadReferencePointAutomation = new RoadReferencePointAutomation(
        ((Map<RoadMapPoint>)map).StartPoint);
    }
    #endregion

    #region overwrite
    public IRoadReferencePointBasicInternal ReferencePoint
    {
      get
      {
        return roadReferencePointAutomation;
      }
    }

    /// <summary>
    /// Invalidates the reference point wrapper before the base class disables the map, so a client
    /// still holding the reference point sees it as invalid too.
    /// </summary>
    protected override void DisableElement()
    {
      this.roadReferencePointAutomation.IsValid = false;
      base.DisableElement();
    }
    #endregion
  }
}
