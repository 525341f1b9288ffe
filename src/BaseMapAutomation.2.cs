namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  using System;

  using torneTec.ModelDesk.RoadGenerator;
  using torneTec.ModelDesk.RoadGenerator.Automation;
  using torneTec.ModelDesk.RoadGenerator.Data;
  using torneTec.ModelDesk.RoadGenerator.Data.DefaultValues;
  using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

  /// <summary>
  /// Wraps a BaseMap for automation clients and owns the reference point wrapper created from it.
  /// Hidden from COM itself; the derived wrappers carry the COM interface.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public abstract class BaseMapAutomation : ValidElement, IRoadSurfaceMapInternal
  {

    /// <summary>
    /// The real object
    /// </summary>
    private BaseMap m_BaseMap;

    /// <summary>
    /// The reference point object
    /// </summary>
    private ReferencePointAutomation m_ReferencePointAutomation;

    /// <summary>
    /// Gets the map to wrap.
    /// </summary>
    /// <value>The map to wrap.</value>
    internal BaseMap MapToWrap
    {
      get { return this.m_BaseMap; }
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return this.m_BaseMap.Name;
      }
      set
      {

        this.m_BaseMap.Name = value; // The real check is done in the API
      }
    }

    /// <summary>
    /// Gets the reference point automation.
    /// </summary>
    /// <value>The reference point.</value>
    public IRoadReferencePointBasicInternal ReferencePoint
    {
      get { return this.m_ReferencePointAutomation; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.BaseMapAutomation"/> class.
    /// </summary>
    /// <param name="BaseMap">The base map.</param>
    public BaseMapAutomation(BaseMap BaseMap)
    {
      // A wrapper without a map would fail on every later property access, so a null map is
      // rejected at construction.
      if (BaseMap == null)
      {
        throw new ArgumentNullException("BaseMap");
      }
      this.m_BaseMap = BaseMap;
      // The reference point wraps the map's StartPointForXGrid as it is at construction time; it
      // is not rebuilt later.
      this.m_ReferencePointAutomation = new ReferencePointAutomation(BaseMap.StartPointForXGrid);
      return;
    }

    /// <summary>
    /// Disables the element.
    /// </summary>
    protected override void DisableElement()
    {
      // Invalidating this wrapper also invalidates the reference point it handed out, so clients
      // holding that object are rejected too.
      this.m_ReferencePointAutomation.IsValid = false;
      return;
    }
 
  }
}
