/*
 * Groups the three surface collections of a road (additional height profile, friction and texture)
 * behind the COM interface IMASurfaces. All three are built once in the constructor from the same
 * map handler and are handed out through public internal-interface properties, which the COM
 * getters cast to their COM interfaces. Each COM getter uses the same guard: re-entry through
 * m_STAInvoker when an invoke is required, then an AutomationFlag scope and an IsValid check that
 * throws a COMException. DisableElement marks all three collections invalid.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// Interface to access all road surfaces in ModelDesk.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IMASurfaces))]
  [ComVisible(true)]
  public class RoadSurfacesAutomation : ValidElement, IMASurfaces, ISurfacesInternal
  {
    /// <summary>
    /// These three wrappers share one MapHandler and last as long as this object; no getter
    /// replaces them.
    /// </summary>
    private RoadAdditionalHeightProfileSurfacesAutomation additionalHeightProfileSurfacesAutomation;
    private RoadFrictionSurfacesAutomation frictionSurfacesAutomation;
    private RoadTextureSurfacesAutomation textureSurfacesAutomation;

    private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

    #region constructor
    public RoadSurfacesAutomation(MapHandler<RoadMapPoint> handler)
 {
      // Checked before any child is built, so a null handler leaves no partly built collections;
      // the exception carries the parameter name MapHandler.
      if ((object)handler == null)
        throw new ArgumentNullException("MapHandler");
      this.additionalHeightProfileSurfacesAutomation = new RoadAdditionalHeightProfileSurfacesAutomation(handler);
      this.frictionSurfacesAutomation = new RoadFrictionSurfacesAutomation(handler);
      this.textureSurfacesAutomation = new RoadTextureSurfacesAutomation(handler);
    }
    #endregion

    #region IMASurfaces

    IMAAdditionalHeightProfileSurfaces IMASurfaces.AdditionalHeightProfile
    {
      get
      {
        // Bound by explicit-interface metadata name; the string has to match the interface's
        // namespace and member exactly or CreateDelegate throws.
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<IMAAdditionalHeightProfileSurfaces>((torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAAdditionalHeightProfileSurfaces>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAAdditionalHeightProfileSurfaces>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaces.get_AdditionalHeightProfile"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          // The object is reached through ISurfacesInternal and cast to the COM interface, so COM
          // and internal callers share one instance.
          if (this.IsValid)
            return (IMAAdditionalHeightProfileSurfaces)((ISurfacesInternal)this).AdditionalHeightProfile;
          throw new COMException("Object is invalid.");
        }
      }
    }

    IMAFrictionSurfaces IMASurfaces.Friction
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<IMAFrictionSurfaces>((torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAFrictionSurfaces>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAFrictionSurfaces>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaces.get_Friction"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return (IMAFrictionSurfaces)((ISurfacesInternal)this).Friction;
          throw new COMException("Object is invalid.");
        }
      }
    }

    IMATextureSurfaces IMASurfaces.Texture
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return this.m_STAInvoker.Call<IMATextureSurfaces>((torneTec.Common.Automation.STAInvoker.STACallWrapper<IMATextureSurfaces>)System.Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMATextureSurfaces>), (object)this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaces.get_Texture"));
        using (new torneTec.Common.Automation.AutomationFlag(true))
        {
          if (this.IsValid)
            return (IMATextureSurfaces)((ISurfacesInternal)this).Texture;
          throw new COMException("Object is invalid.");
        }
      }
    }
    #endregion

    #region overwrite

    /// <summary>
    /// Sets IsValid to false on each child, so clients holding a collection obtained earlier see it
    /// as invalid as well.
    /// </summary>
    protected override void DisableElement()
    {
      this.additionalHeightProfileSurfacesAutomation.IsValid = false;
      this.frictionSurfacesAutomation.IsValid = false;
      this.textureSurfacesAutomation.IsValid = false;
    }

    /// <summary>
    /// Returns the field set in the constructor; unlike the COM getters, these properties skip the
    /// invoker and the IsValid check.
    /// </summary>
    public IAdditionalHeightProfileSurfacesInternal AdditionalHeightProfile
    {
      get
      {
        return additionalHeightProfileSurfacesAutomation;
      }
    }

    public IFrictionSurfacesInternal Friction
    {
      get
      {
        return frictionSurfacesAutomation;
      }
    }

    public ITextureSurfacesInternal Texture
    {
      get
      {
        return textureSurfacesAutomation;
      }
    }
    #endregion
  }
}
