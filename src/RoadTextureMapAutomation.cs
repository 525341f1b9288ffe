/*
 * Wraps one road texture map for COM automation clients, exposing its length, width, name,
 * orientation, texture, type and reference point as explicit IMARoadTextureMap members. Each
 * member does one of two things. If the per-instance invoker reports that invocation is required,
 * it hands itself to the invoker. Otherwise it runs inline inside an AutomationFlag scope, checks
 * IsValid and forwards to the matching internal interface member. The map's start point is wrapped
 * once at construction and served as the reference point, and disabling the map disables that
 * wrapper too.
 */
#region Using Directives
using System;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;

#endregion

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// ModelDesk automation interface for RoadTextureMap objects
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IMARoadTextureMap))]
  public class RoadTextureMapAutomation : TextureMapAutomation<RoadMapPoint>, IMARoadTextureMap, IRoadSurfaceMapInternal
  {
    #region Private Member
    /// <summary>
    /// Each wrapper owns its own invoker. Every interface member below asks it through
    /// InvokeRequired whether to reroute the call before touching the map.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    /// <summary>
    /// Wrapper around the map's StartPoint, built once in the constructor. The reference point
    /// getters therefore always hand out the same object, and DisableElement can invalidate exactly
    /// the instance that clients already hold.
    /// </summary>
    private RoadReferencePointAutomation roadReferencePointAutomation;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="map">RoadTextureMap envelopes this object</param>
    public RoadTextureMapAutomation(TextureMap<RoadMapPoint> map) : base(map)
    {
      // StartPoint entspricht im Interface der ReferencePoint, also wird hier das StartPoint-Objekt so umgewandelt, dass es als RefPoint-Objekt in den Interfaces verwendet werden kann
      this.roadReferencePointAutomation = new RoadReferencePointAutomation(map.StartPoint);
    }

    /// <summary>
    /// Disables this element together with its reference point.
    /// </summary>
    protected override void DisableElement()
    {
      // The reference point wrapper is private to this class, so the base disable cannot reach it.
      // It has to be invalidated here, or it would stay valid after its map is disabled.
      this.roadReferencePointAutomation.IsValid = false;    

      // Keeps the base behaviour for the map wrapper itself; this override only adds the reference
      // point.
      base.DisableElement();
    }

    #endregion

    #region Public Methods

    #region IMARoadTextureMap2 Members

    /// <summary>
    /// Returns the end position of the texture surface.
    /// </summary>
    double IMARoadTextureMap.Length
    {
      [return: MarshalAs(UnmanagedType.R8, SizeParamIndex=0)]
      get
      {
        // When the invoker reports that invocation is required, the getter does not read the map
        // directly but reroutes itself through the invoker.
        if (m_STAInvoker.InvokeRequired)
        {
          // The string must be the full metadata name of this explicit interface getter:
          // namespace, interface, then get_Length. If the interface or namespace is renamed and
          // this string is not, CreateDelegate throws an ArgumentException instead of binding.
          // Every other member repeats this with its own name.
          STAInvoker.STACallWrapper<double> funcDelegate = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Length");
          // The invoker calls the delegate, which re-enters this same getter, and its result is
          // returned unchanged.
          return m_STAInvoker.Call<double>(funcDelegate);
        }
        else
        {
          // The flag is created with true and disposed by the using block on every exit path,
          // including the COMException below, so the whole read happens within its scope.
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            // IsValid is checked on every call rather than cached, because it can become false
            // after the wrapper was handed out, for example when the owning collection removes the
            // map.
            if (IsValid)
            {
              // Forwards to the ITextureMapInternal member; this COM member adds only rerouting,
              // the flag scope and the validity check.
              return ((ITextureMapInternal)this).Length;
            }
            else
            {
              // COM clients see this as a failing HRESULT rather than a managed exception; every
              // member of this class uses the same message.
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
      [param: MarshalAs(UnmanagedType.R8, SizeParamIndex=0)]
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The setter binds to set_Length and passes value through the invoker, so the write
          // happens in the rerouted call, not here.
          STAInvoker.STACallWrapperVoid<double> funcDelegate = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.set_Length");
          m_STAInvoker.Call<double>(funcDelegate, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              ((ITextureMapInternal)this).Length = value;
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
    /// Contains the name of the road texture map
    /// </summary>
    string IMARoadTextureMap.Name
    {
      [return: MarshalAs(UnmanagedType.BStr, SizeParamIndex=0)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<System.String> funcDelegate = (STAInvoker.STACallWrapper<System.String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<System.String>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Name");
          return m_STAInvoker.Call<System.String>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              // Name is forwarded through IRoadSurfaceMapInternal rather than ITextureMapInternal,
              // unlike the size, orientation and texture members.
              return ((IRoadSurfaceMapInternal)this).Name;
            }
            else
            {
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
      [param: MarshalAs(UnmanagedType.BStr, SizeParamIndex=0)]
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<System.String> funcDelegate = (STAInvoker.STACallWrapperVoid<System.String>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<System.String>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.set_Name");
          m_STAInvoker.Call<System.String>(funcDelegate, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              ((IRoadSurfaceMapInternal)this).Name = value;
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
    /// Orientierung der Textur bezogen auf die abstrakt vorgegebene Y-Achse
    /// </summary>
    TextureMapOrientationTypesInternal IMARoadTextureMap.Orientation
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<TextureMapOrientationTypesInternal> funcDelegate = (STAInvoker.STACallWrapper<TextureMapOrientationTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TextureMapOrientationTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Orientation");
          return m_STAInvoker.Call<TextureMapOrientationTypesInternal>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              // The orientation is returned as the internal enum type without any conversion,
              // since the COM property is declared with TextureMapOrientationTypesInternal as
              // well.
              return ((ITextureMapInternal)this).Orientation;
            }
            else
            {
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<TextureMapOrientationTypesInternal> funcDelegate = (STAInvoker.STACallWrapperVoid<TextureMapOrientationTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<TextureMapOrientationTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.set_Orientation");
          m_STAInvoker.Call<TextureMapOrientationTypesInternal>(funcDelegate, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              ((ITextureMapInternal)this).Orientation = value;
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
    /// Reference Point
    /// </summary>
    IMARoadReferencePointBasic IMARoadTextureMap.ReferencePoint
    {
      // Read-only: COM clients can reach the reference point object but cannot replace it.
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IMARoadReferencePointBasic> funcDelegate = (STAInvoker.STACallWrapper<IMARoadReferencePointBasic>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMARoadReferencePointBasic>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_ReferencePoint");
          return m_STAInvoker.Call<IMARoadReferencePointBasic>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              // The internal reference point is cast to the COM-facing interface. The cast throws
              // InvalidCastException if that object does not implement IMARoadReferencePointBasic.
              return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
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
    /// Textur
    /// </summary>
    TextureTypeInternal IMARoadTextureMap.Texture
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<TextureTypeInternal> funcDelegate = (STAInvoker.STACallWrapper<TextureTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TextureTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Texture");
          return m_STAInvoker.Call<TextureTypeInternal>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              return ((ITextureMapInternal)this).Texture;
            }
            else
            {
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<TextureTypeInternal> funcDelegate = (STAInvoker.STACallWrapperVoid<TextureTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<TextureTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.set_Texture");
          m_STAInvoker.Call<TextureTypeInternal>(funcDelegate, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              ((ITextureMapInternal)this).Texture = value;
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
    /// type of road surface map
    /// </summary>
    TextureBasedSurfaceTypesInternal IMARoadTextureMap.Type
    {
      // Read-only through COM, so unlike Texture there is no set_Type binding.
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<TextureBasedSurfaceTypesInternal> funcDelegate = (STAInvoker.STACallWrapper<TextureBasedSurfaceTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TextureBasedSurfaceTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Type");
          return m_STAInvoker.Call<TextureBasedSurfaceTypesInternal>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              return ((ITextureMapInternal)this).Type;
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
    /// Specifies the width of the texture surface
    /// </summary>
    double IMARoadTextureMap.Width
    {
      [return: MarshalAs(UnmanagedType.R8, SizeParamIndex=0)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> funcDelegate = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.get_Width");
          return m_STAInvoker.Call<double>(funcDelegate);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              return ((ITextureMapInternal)this).Width;
            }
            else
            {
              throw new COMException("Object is invalid.");
            }  
          }
        }
      }
      [param: MarshalAs(UnmanagedType.R8, SizeParamIndex=0)]
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // Rerouted writes bind to set_Width; a mismatched name here throws before the value is
          // passed on.
          STAInvoker.STACallWrapperVoid<double> funcDelegate = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.set_Width");
          m_STAInvoker.Call<double>(funcDelegate, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            if (IsValid)
            {
              ((ITextureMapInternal)this).Width = value;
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
    /// Creates an alias property for the ModelDesk object. The alias property is used to exchange the value between two or more properties. For example using an alias property, the same value can be used for different properties of different objects.
    /// </summary>
    bool IMARoadTextureMap.AddAlias(string PropertyName)
    {
      // Methods reroute the same way as properties. The wrapper delegate type lists the return
      // type first and the argument type second, here bool and string.
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, string> funcDelegate = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadTextureMap.AddAlias");
        return m_STAInvoker.Call<bool, string>(funcDelegate, PropertyName);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        {
          if (IsValid)
          {
            // The property name is passed unchanged to the IBaseAliasElementInternal alias
            // implementation, and its bool result is returned to the client as is.
            return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
          }
          else
          {
            throw new COMException("Object is invalid.");
          }  
        }
      }
    }

    #endregion

    #region IRoadSurfaceMapInternal2 Members

    /// <summary>
    /// Returns the wrapper made in the constructor. Unlike the COM members, it neither checks
    /// IsValid nor reroutes, so it answers even after the map has been disabled.
    /// </summary>
    public IRoadReferencePointBasicInternal ReferencePoint
    {
      get
      {
        return this.roadReferencePointAutomation;
      }
    }
    #endregion

    #endregion
  }
}
