/*
 * Wraps one LaneSection from the road data model so that COM clients and internal code can read
 * and change it. Each IMALaneSection member follows one path: if the caller is on another thread
 * it is marshalled through the STAInvoker, then it runs inside an AutomationFlag scope, checks
 * IsValid and delegates to the matching ILaneSectionInternal member, which reads or writes
 * EncapsulatedObject directly. Writable internal setters store the value first and then read it
 * back, throwing ArgumentOutOfRangeException when the model kept something else. The center lane
 * and lanes wrappers are built once in the constructor and invalidated together with this object
 * in DisableElement.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using LineInterpretationTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.LineInterpretationTypes;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// Object <see cref="LaneSection"/>
  /// </summary>
  [ComDefaultInterface(typeof(IMALaneSection))]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  public class LaneSectionAutomation : AliasElement, IMALaneSection, ILaneSectionInternal, IBaseAliasElementInternal
  {
    #region Private Fields

    /// <summary>
    /// STAInvoker to allow <see cref="LaneSection"/> Access from other threads
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Automation class <see cref="LineInterpretationTypes"/> to proper calculate RoadWidth
    /// </summary>
    private LineInterpretationTypes lineInterpretation;

    /// <summary>
    /// Automation object <see cref="CenterLaneAutomation"/> from <see cref="LaneSection"/>
    /// </summary>
    private CenterLaneAutomation centerLane;

    /// <summary>
    /// Automation object <see cref="LanesAutomation"/> from <see cref="LaneSection"/>
    /// </summary>
    private LanesAutomation lanes;

    #endregion Private Fields

    #region Internal Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LaneSectionAutomation"/> class
    /// </summary>
    /// <param name="laneSection">The <see cref="LaneSection"/> behind this Automationobject</param>
    /// <param name="lineInterpretation">The <see cref="LineInterpretationTypes"/> for this LaneSection</param>
    public LaneSectionAutomation(LaneSection laneSection, LineInterpretationTypes lineInterpretation)
      : base(laneSection)
    {
      //Error Prevention
      if (laneSection == null)
        throw new ArgumentNullException("laneSection");

      // EncapsulatedObject is set here and not by the base class, so every internal member depends
      // on this assignment. The two child wrappers are created once, so CenterLane and Lanes hand
      // out the same instances for the whole lifetime of this object.
      EncapsulatedObject = laneSection;
      this.lineInterpretation = lineInterpretation;
      this.centerLane = new CenterLaneAutomation(EncapsulatedObject.CenterLane as CenterLane);
      this.lanes = new LanesAutomation(EncapsulatedObject.Lanes);
    }

    #endregion Internal Constructors

    #region Public Properties

    /// <summary>
    /// Gets the <see cref="LaneSection"/>
    /// </summary>
    public LaneSection EncapsulatedObject
    {
      get;
      private set;
    }

    #endregion Public Properties

    #region Protected Methods

    /// <summary>
    /// Marks both child wrappers invalid before dropping the model reference, so COM clients
    /// holding those wrappers are rejected too. After this, EncapsulatedObject is null: the
    /// IMALaneSection members check IsValid first, but the ILaneSectionInternal members do not
    /// check and need a live EncapsulatedObject.
    /// </summary>
    protected override void DisableElement()
    {
      this.centerLane.IsValid = false;
      this.lanes.IsValid = false;
      this.EncapsulatedObject = null;

      base.DisableElement();
    }

    #endregion Protected Methods

    #region Internal Properties

    /// <summary>
    /// Write-only; a new value changes nothing stored and only affects the next RoadWidth read,
    /// which passes it to LaneSection.Width.
    /// </summary>
    public LineInterpretationTypes LineInterpretation
    {
      set
      {
        lineInterpretation = value;
      }
    }

    #endregion Internal Properties

    #region ILaneSectionInternal members

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.LeftBorderWidth"/>
    /// </summary>
    [DataPropertyName("LeftBorderWidth")]
    public double BorderWidthLeft
    {
      get
      {
        return EncapsulatedObject.LeftBorderWidth;
      }
      set
      {
        // The model may refuse or adjust the value, so it is read back after writing. For example,
        // asking for 3.5 while the model keeps 0 gives a difference of 3.5; if that is above
        // MinimalDoubleValue the setter throws. Whatever the model stored stays in place even when
        // the exception is thrown.
        EncapsulatedObject.LeftBorderWidth = value;

        //Check for invalid value
        if (Math.Abs(EncapsulatedObject.LeftBorderWidth - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.RightBorderWidth"/>
    /// </summary>
    [DataPropertyName("RightBorderWidth")]
    public double BorderWidthRight
    {
      get
      {
        return EncapsulatedObject.RightBorderWidth;
      }
      set
      {
        // Same write-then-verify rule as BorderWidthLeft: the right border width is stored, read
        // back and compared within MinimalDoubleValue. Any mismatch throws after the model has
        // already taken its own value.
        EncapsulatedObject.RightBorderWidth = value;

        //Check for invalid value
        if (Math.Abs(EncapsulatedObject.RightBorderWidth - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Returns the cached CenterLaneAutomation created in the constructor, typed as the internal
    /// interface; the COM member casts it to IMACenterLane.
    /// </summary>
    public ICenterLaneInternal CenterLane
    {
      get
      {
        return this.centerLane;
      }
    }

    /// <summary>
    /// Gets the <see cref="LaneSection"/> property <see cref="LaneSection.Index"/>
    /// </summary>
    public int Index
    {
      get
      {
        // Read-only here; the index comes from the model and cannot be set through this wrapper.
        return EncapsulatedObject.Index;
      }
    }

    /// <summary>
    /// Gets the automation object of the <see cref="LaneSection"/> property <see cref="LaneSection.Lanes"/>
    /// </summary>
    public ILanesInternal Lanes
    {
      get
      {
        // Returns the cached LanesAutomation, so callers see the same object and its validity flag
        // on every read.
        return this.lanes;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.Length"/>
    /// </summary>
    [DataPropertyName("Length")]
    public double Length
    {
      get
      {
        return EncapsulatedObject.Length;
      }
      set
      {
        // Length uses the same tolerance check as the border widths: a read-back that differs by
        // more than MinimalDoubleValue throws ArgumentOutOfRangeException.
        EncapsulatedObject.Length = value;

        //Check for invalid value
        if (Math.Abs(EncapsulatedObject.Length - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.Name"/>
    /// </summary>
    [DataPropertyName("Name")]
    public string Name
    {
      get
      {
        return EncapsulatedObject.Name;
      }
      set
      {
        // Strings are compared with exact equality instead of a tolerance, so any difference at
        // all between the requested and the stored name, even in case, makes the setter throw.
        EncapsulatedObject.Name = value;

        //Check for invalid value
        if (EncapsulatedObject.Name != value)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.OffsetReferenceLine"/>
    /// </summary>
    [DataPropertyName("OffsetReferenceLine")]
    public double OffsetReferenceLine
    {
      get
      {
        return EncapsulatedObject.OffsetReferenceLine;
      }
      set
      {
        // Same double tolerance check as Length: the model's stored offset must match the request
        // within MinimalDoubleValue.
        EncapsulatedObject.OffsetReferenceLine = value;

        //Check for invalid value
        if (Math.Abs(EncapsulatedObject.OffsetReferenceLine - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.PreferredDirectLaneIndex"/>
    /// </summary>
    [DataPropertyName("PreferredDirectLaneIndex")]
    public int PreferredDirectLaneIndex
    {
      get
      {
        return EncapsulatedObject.PreferredDirectLaneIndex;
      }
      set
      {
        // Integer indices are compared exactly; if the model stores any other number than the
        // requested one, the setter throws ArgumentOutOfRangeException.
        EncapsulatedObject.PreferredDirectLaneIndex = value;

        //Check for invalid value
        if (EncapsulatedObject.PreferredDirectLaneIndex != value)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.PreferredOncomingLaneIndex"/>
    /// </summary>
    [DataPropertyName("PreferredOncomingLaneIndex")]
    public int PreferredOncomingLaneIndex
    {
      get
      {
        return EncapsulatedObject.PreferredOncomingLaneIndex;
      }
      set
      {
        // Same exact integer read-back check as PreferredDirectLaneIndex.
        EncapsulatedObject.PreferredOncomingLaneIndex = value;

        //Check for invalid value
        if (EncapsulatedObject.PreferredOncomingLaneIndex != value)
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Gets the <see cref="LaneSection"/> width from <see cref="LaneSection.Width"/>
    /// </summary>
    public double RoadWidth
    {
      get
      {
        // The width is computed on every read with the current lineInterpretation, so it can
        // differ after the LineInterpretation setter has been used.
        return EncapsulatedObject.Width(lineInterpretation);
      }
    }

    /// <summary>
    /// Gets the <see cref="LaneSection"/> property <see cref="LaneSection.S"/>
    /// </summary>
    public double S
    {
      get
      {
        // Read-only; the start position comes from the model and has no setter on this wrapper.
        return EncapsulatedObject.S;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="LaneSection"/> property <see cref="LaneSection.TransitionLength"/>
    /// </summary>
    [DataPropertyName("TransitionLength")]
    public double TransitionLength
    {
      get
      {
        return EncapsulatedObject.TransitionLength;
      }
      set
      {
        // Same double tolerance check as the other writable lengths; a mismatch after writing
        // throws.
        EncapsulatedObject.TransitionLength = value;

        //Check for invalid value
        if (Math.Abs(EncapsulatedObject.TransitionLength - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
          throw new ArgumentOutOfRangeException();
      }
    }

    #endregion ILaneSectionInternal members

    #region IMALaneSection members

    double IMALaneSection.BorderWidthLeft
    {
      get
      {
        // When the call arrives on another thread, the same member is re-invoked through the
        // STAInvoker and its result returned, so the code below only runs on the invoker's thread.
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).BorderWidthLeft));

        // The AutomationFlag scope spans both the validity check and the delegated call, and is
        // disposed on return as well as on throw.
        using (new AutomationFlag(true))
        {
          // Only a valid object reaches the internal property; after DisableElement the reference
          // to the model is gone, so the check has to come first.
          if (IsValid)
            return ((ILaneSectionInternal)this).BorderWidthLeft;

          // An invalid object is reported to COM callers as a COMException instead of a null
          // reference failure.
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The value is passed through STACallWrapperVoid and the setter is re-run on the
          // invoker's thread; the return stops it from also running on the calling thread.
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<double>(v => ((IMALaneSection)this).BorderWidthLeft = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).BorderWidthLeft = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same marshalling, flag scope and validity pattern as BorderWidthLeft, delegating to the
    /// internal right border width.
    /// </summary>
    double IMALaneSection.BorderWidthRight
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).BorderWidthRight));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).BorderWidthRight;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<double>(v => ((IMALaneSection)this).BorderWidthRight = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).BorderWidthRight = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Get-only; no setter exists on the COM interface for the center lane.
    /// </summary>
    IMACenterLane IMALaneSection.CenterLane
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IMACenterLane>(() => ((IMALaneSection)this).CenterLane));

        using (new AutomationFlag(true))
        {
          // The cast works because the internal property returns the cached CenterLaneAutomation,
          // which the COM interface exposes as IMACenterLane.
          if (IsValid)
            return (IMACenterLane)((ILaneSectionInternal)this).CenterLane;

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Read-only COM view of the model index, marshalled and checked like the other getters.
    /// </summary>
    int IMALaneSection.Index
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<int>(() => ((IMALaneSection)this).Index));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).Index;

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Get-only; no setter exists on the COM interface for the lanes.
    /// </summary>
    IMALanes IMALaneSection.Lanes
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IMALanes>(() => ((IMALaneSection)this).Lanes));

        using (new AutomationFlag(true))
        {
          // Casts the cached LanesAutomation to its COM interface; the caller receives the same
          // object on every read.
          if (IsValid)
            return (IMALanes)((ILaneSectionInternal)this).Lanes;

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Read and write follow the BorderWidthLeft pattern; the write can throw the tolerance
    /// exception from the internal setter.
    /// </summary>
    double IMALaneSection.Length
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).Length));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).Length;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<double>(v => ((IMALaneSection)this).Length = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).Length = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// String values are marshalled with STACallWrapper&lt;string&gt; and
    /// STACallWrapperVoid&lt;string&gt;; the internal setter uses exact comparison.
    /// </summary>
    string IMALaneSection.Name
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<string>(() => ((IMALaneSection)this).Name));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).Name;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<string>(v => ((IMALaneSection)this).Name = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).Name = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same marshalled read and write pattern as Length, delegating to OffsetReferenceLine.
    /// </summary>
    double IMALaneSection.OffsetReferenceLine
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).OffsetReferenceLine));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).OffsetReferenceLine;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<double>(v => ((IMALaneSection)this).OffsetReferenceLine = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).OffsetReferenceLine = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Integer read and write through the invoker; a value the model does not keep exactly throws
    /// from the internal setter.
    /// </summary>
    int IMALaneSection.PreferredDirectLaneIndex
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<int>(() => ((IMALaneSection)this).PreferredDirectLaneIndex));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).PreferredDirectLaneIndex;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<int>(v => ((IMALaneSection)this).PreferredDirectLaneIndex = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).PreferredDirectLaneIndex = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same integer pattern as PreferredDirectLaneIndex.
    /// </summary>
    int IMALaneSection.PreferredOncomingLaneIndex
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<int>(() => ((IMALaneSection)this).PreferredOncomingLaneIndex));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).PreferredOncomingLaneIndex;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<int>(v => ((IMALaneSection)this).PreferredOncomingLaneIndex = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).PreferredOncomingLaneIndex = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Read-only over COM; the result depends on the line interpretation set when the call runs.
    /// </summary>
    double IMALaneSection.RoadWidth
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).RoadWidth));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).RoadWidth;

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Read-only COM view of S, marshalled and checked for validity like the other getters.
    /// </summary>
    double IMALaneSection.S
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).S));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).S;

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same read and write pattern as Length, with the tolerance check done by the internal setter.
    /// </summary>
    double IMALaneSection.TransitionLength
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
          return m_STAInvoker.Call(new STAInvoker.STACallWrapper<double>(() => ((IMALaneSection)this).TransitionLength));

        using (new AutomationFlag(true))
        {
          if (IsValid)
            return ((ILaneSectionInternal)this).TransitionLength;

          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<double>(v => ((IMALaneSection)this).TransitionLength = v), value);
          return;
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            ((ILaneSectionInternal)this).TransitionLength = value;
            return;
          }

          throw new COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Alias creation is forwarded with its argument through the two-type STACallWrapper, then
    /// handed to the alias handling through IBaseAliasElementInternal only while the object is
    /// valid.
    /// </summary>
    bool IMALaneSection.AddAlias(string PropertyName)
    {
      // The method group is wrapped directly, so on the invoker's thread the same COM method runs
      // again and takes the non-marshalled path below.
      if (m_STAInvoker.InvokeRequired)
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool, string>(((IMALaneSection)this).AddAlias), PropertyName);

      using (new AutomationFlag(true))
      {
        if (IsValid)
          return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);

        throw new COMException("Object is invalid.");
      }
    }

    #endregion IMALaneSection members
  }
}
