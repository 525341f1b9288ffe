/*
 * Wraps road connection points, their reference positions and a list of connection points as
 * COM-visible automation objects. Every COM-facing member follows one pattern. If m_STAInvoker
 * reports InvokeRequired, it binds a delegate to itself by its explicit-interface name and
 * re-enters through the invoker. Otherwise it opens an AutomationFlag scope, checks IsValid and
 * forwards to the matching internal-interface member, or throws a COMException.
 * RoadConnectionPointsAutomation builds one RoadConnectionPointAutomation per data point, and each
 * of those builds one RoadConnectionPointReferencePointAutomation from the point's absolute
 * position. Disabling the list sets IsValid false on each point, and disabling a point also
 * invalidates its reference point, so later COM calls throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// Automation wrapper for one RoadConnectionPoint; COM clients see it only through
  /// IMARoadConnnectionPoint, since no class interface is generated.
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMARoadConnnectionPoint))]
  [ClassInterface(ClassInterfaceType.None)]
  public class RoadConnectionPointAutomation : ConnectionPointAutomation, IMARoadConnnectionPoint, IRoadConnectionPointInternal
  {
    /// <summary>
    /// Wrapped data object; DisableElement sets it to null, so the internal members that read it
    /// stop working after that.
    /// </summary>
    public RoadConnectionPoint encapsulatedObject;
    /// <summary>
    /// Created once in the constructor and returned unchanged by Position for the life of this
    /// wrapper.
    /// </summary>
    private RoadConnectionPointReferencePointAutomation referencePoint;
    /// <summary>
    /// Each wrapper has its own invoker, which every COM member below consults before doing any
    /// work.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
    #region Constructor

    /// <summary>
    /// The base constructor runs before the null check, so it receives the argument first; a null
    /// argument then throws ArgumentNullException.
    /// </summary>
    public RoadConnectionPointAutomation(RoadConnectionPoint connectionPoint, RoadNetworkElementAutomation owner)
      : base(connectionPoint, owner)
    {
      if (connectionPoint == null)
      {
        throw new ArgumentNullException("ConnectionPoint");
      }
      encapsulatedObject = connectionPoint;
      // The `as` cast yields null when AbsolutePositionExtended is not a Road.Position, and the
      // reference point constructor then throws ArgumentNullException, so construction fails for
      // such points.
      referencePoint = new RoadConnectionPointReferencePointAutomation(encapsulatedObject.AbsolutePositionExtended as torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Position);

    }

    /// <summary>
    /// Invalidates the reference point before dropping the wrapped object and calling the base, so
    /// a position handed out earlier throws on use as well.
    /// </summary>
    protected override void DisableElement()
    {
      referencePoint.IsValid = false;
      encapsulatedObject = null;

      base.DisableElement();
    }
    #endregion

    /// <summary>
    /// When InvokeRequired is true, the getter wraps itself in a delegate, passes it to
    /// m_STAInvoker.Call and returns that result; otherwise it runs the body directly.
    /// </summary>
    IConnectionPointInternal IMARoadConnnectionPoint.CounterPart
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The string must match the compiled name of this explicit implementation exactly; if
          // the interface or namespace is renamed without updating it, Delegate.CreateDelegate
          // throws ArgumentException at run time.
          STAInvoker.STACallWrapper<IConnectionPointInternal> sTACallWrapper = (STAInvoker.STACallWrapper<IConnectionPointInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IConnectionPointInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.get_CounterPart");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        // The using block disposes the flag on both exits, the return and the COMException.
        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IConnectionPointInternal)this).CounterPart;
          }
          // Reached when IsValid is false, for example after DisableElement has run.
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same invoke, flag and validity pattern as CounterPart, forwarding to
    /// IConnectionPointInternal.IsConsistent.
    /// </summary>
    bool IMARoadConnnectionPoint.IsConsistent
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<bool> sTACallWrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.get_IsConsistent");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IConnectionPointInternal)this).IsConsistent;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern; forwards to IConnectionPointInternal.Owner.
    /// </summary>
    IRoadNetworkElementInternal IMARoadConnnectionPoint.Owner
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IRoadNetworkElementInternal> sTACallWrapper = (STAInvoker.STACallWrapper<IRoadNetworkElementInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IRoadNetworkElementInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.get_Owner");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IConnectionPointInternal)this).Owner;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern; the internal Position returns referencePoint, which also implements
    /// IMARoadReferencePointConnectionPoint, so the cast succeeds.
    /// </summary>
    IMARoadReferencePointConnectionPoint IMARoadConnnectionPoint.Position
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IMARoadReferencePointConnectionPoint> sTACallWrapper = (STAInvoker.STACallWrapper<IMARoadReferencePointConnectionPoint>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMARoadReferencePointConnectionPoint>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.get_Position");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return (IMARoadReferencePointConnectionPoint)((IRoadConnectionPointInternal)this).Position;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern; the result comes from the Type property below.
    /// </summary>
    RoadConnectionPointTypeInternal IMARoadConnnectionPoint.Type
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<RoadConnectionPointTypeInternal> sTACallWrapper = (STAInvoker.STACallWrapper<RoadConnectionPointTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<RoadConnectionPointTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.get_Type");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadConnectionPointInternal)this).Type;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Void variant of the pattern: it uses STACallWrapperVoid, and the return after Call keeps the
    /// body from running a second time on the calling thread.
    /// </summary>
    void IMARoadConnnectionPoint.AdaptProperties()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapperVoid sTACallWrapperVoid = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.AdaptProperties");
        m_STAInvoker.Call(sTACallWrapperVoid);
        return;
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          ((IConnectionPointInternal)this).AdaptProperties();
          return;
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    /// <summary>
    /// Void variant like AdaptProperties; forwards to IConnectionPointInternal.Disconnect.
    /// </summary>
    void IMARoadConnnectionPoint.Disconnect()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapperVoid sTACallWrapperVoid = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.Disconnect");
        m_STAInvoker.Call(sTACallWrapperVoid);
        return;
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          ((IConnectionPointInternal)this).Disconnect();
          return;
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    /// <summary>
    /// Variable is passed through Call to the re-entered delegate unchanged, then to the internal
    /// ModifyAndConnect.
    /// </summary>
    bool IMARoadConnnectionPoint.ModifyAndConnect(object Variable)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> sTACallWrapper = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.ModifyAndConnect");
        return m_STAInvoker.Call(sTACallWrapper, Variable);
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          return ((IConnectionPointInternal)this).ModifyAndConnect(Variable);
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    /// <summary>
    /// Same shape as ModifyAndConnect, forwarding Variable to the internal MoveAndConnect.
    /// </summary>
    bool IMARoadConnnectionPoint.MoveAndConnect(object Variable)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> sTACallWrapper = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadConnnectionPoint.MoveAndConnect");
        return m_STAInvoker.Call(sTACallWrapper, Variable);
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          return ((IConnectionPointInternal)this).MoveAndConnect(Variable);
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    #region IRoadConnectionPointInternal Members
    /// <summary>
    /// Has no IsValid check; it returns the same object even after DisableElement.
    /// </summary>
    public IRoadReferencePointConnectionPointInternal Position
    {
      get { return referencePoint; }
    }

    /// <summary>
    /// Chooses the type from the wrapped position. A RoadConnectionPointPosition with Location 0
    /// gives Position, and one with any other Location gives Reference. Any other position type, or
    /// null, also gives Position. After DisableElement, encapsulatedObject is null and this getter
    /// throws NullReferenceException.
    /// </summary>
    public RoadConnectionPointTypeInternal Type
    {
      get
      {
        torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadConnectionPointPosition position = encapsulatedObject.AbsolutePositionExtended as torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadConnectionPointPosition;
        if (position != null)
        {
          if (position.Location != 0)
          {
            return RoadConnectionPointTypeInternal.Reference;
          }
          return RoadConnectionPointTypeInternal.Position;
        }
        return RoadConnectionPointTypeInternal.Position;
      }
    }

    #endregion
  }


  /// <summary>
  /// Read-only automation view of a Road.Position, with AngleZ, slopes and coordinates; alias
  /// support comes from AliasElement.
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMARoadReferencePointConnectionPoint))]
  [ClassInterface(ClassInterfaceType.None)]
  public class RoadConnectionPointReferencePointAutomation : AliasElement, IMARoadReferencePointConnectionPoint, IRoadReferencePointConnectionPointInternal, torneTec.ModelDesk.Shared.Automation.Internal.IBaseAliasElementInternal
  {
    /// <summary>
    /// Set to null by DisableElement; the internal getters below read it without a check.
    /// </summary>
    private torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Position encapsulatedObject;
    private STAInvoker m_STAInvoker = new STAInvoker();
    #region Constructor

    /// <summary>
    /// As in RoadConnectionPointAutomation, base(value) runs before the null check.
    /// </summary>
    public RoadConnectionPointReferencePointAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Position value)
      : base(value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("ConnectionPoint");
      }
      encapsulatedObject = value;
    }

    /// <summary>
    /// Drops the wrapped position before the base disable; callers reach this state when the owning
    /// connection point sets IsValid false.
    /// </summary>
    protected override void DisableElement()
    {
      encapsulatedObject = null;
      base.DisableElement();
    }

    #endregion

    /// <summary>
    /// Same invoke, flag and validity pattern, returning the internal AngleZ.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.AngleZ
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_AngleZ");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).AngleZ;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern for HeightSlope.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.HeightSlope
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_HeightSlope");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).HeightSlope;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern for LateralSlope.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.LateralSlope
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_LateralSlope");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).LateralSlope;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern for X, which reads ReadOnlyX on the position.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.X
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_X");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).X;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern for Y, which reads ReadOnlyY.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.Y
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_Y");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).Y;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern for Z.
    /// </summary>
    double IMARoadReferencePointConnectionPoint.Z
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> sTACallWrapper = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.get_Z");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return ((IRoadReferencePointConnectionPointInternal)this).Z;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// The class lists IBaseAliasElementInternal but declares no AddAlias of its own, so this call
    /// reaches the implementation inherited from AliasElement; its bool result is returned
    /// unchanged.
    /// </summary>
    bool IMARoadReferencePointConnectionPoint.AddAlias(string PropertyName)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, string> sTACallWrapper = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointConnectionPoint.AddAlias");
        return m_STAInvoker.Call(sTACallWrapper, PropertyName);
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          return ((torneTec.ModelDesk.Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    #region IRoadReferencePointConnectionPointInternal Members

    /// <summary>
    /// Direct read with no validity check; it throws NullReferenceException once encapsulatedObject
    /// has been cleared.
    /// </summary>
    public double AngleZ
    {
      get { return encapsulatedObject.AngleZ; }
    }

    /// <summary>
    /// Only HeightSlope and LateralSlope carry DataPropertyName in this class; AngleZ, X, Y and Z
    /// have none.
    /// </summary>
    [DataPropertyName("HeightSlope")]
    public double HeightSlope
    {
      get { return encapsulatedObject.HeightSlope; }
    }

    [DataPropertyName("LateralSlope")]
    public double LateralSlope
    {
      get { return encapsulatedObject.LateralSlope; }
    }

    /// <summary>
    /// Reads ReadOnlyX rather than an X member of the position.
    /// </summary>
    public double X
    {
      get { return encapsulatedObject.ReadOnlyX; }
    }

    /// <summary>
    /// Reads ReadOnlyY, matching X.
    /// </summary>
    public double Y
    {
      get { return encapsulatedObject.ReadOnlyY; }

    }

    /// <summary>
    /// Z reads the position's Z directly, unlike X and Y.
    /// </summary>
    public double Z
    {
      get { return encapsulatedObject.Z; }
    }
    #endregion
  }
  /// <summary>
  /// Indexed, enumerable COM list of connection-point wrappers, built once from a read-only data
  /// collection.
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMAConnectionPoints))]
  [ClassInterface(ClassInterfaceType.None)]
  public class RoadConnectionPointsAutomation : ValidElement, IMAConnectionPoints, IConnectionPointsInternal
  {
    /// <summary>
    /// Filled only in the constructor and not changed afterwards in this class, so the count and
    /// order match the source collection at construction time.
    /// </summary>
    private System.Collections.ObjectModel.ObservableCollection<RoadConnectionPointAutomation> connectionPoints;
    private STAInvoker m_STAInvoker = new STAInvoker();
    #region Constructor
    /// <summary>
    /// Each source element is cast with `as` to RoadConnectionPoint; an element of another
    /// IConnectionPoint type becomes null, and its wrapper constructor throws
    /// ArgumentNullException, which aborts the whole list.
    /// </summary>
    public RoadConnectionPointsAutomation(System.Collections.ObjectModel.ReadOnlyObservableCollection<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IConnectionPoint> connectionPoints, RoadNetworkElementAutomation owner)
    {
      if (connectionPoints == null)
      {
        throw new ArgumentNullException("ConnectionPoints");
      }
      this.connectionPoints = new System.Collections.ObjectModel.ObservableCollection<RoadConnectionPointAutomation>();
      foreach (var cp in connectionPoints)
      {
        this.connectionPoints.Add(new RoadConnectionPointAutomation(cp as torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadConnectionPoint, owner));
      }
    }

    /// <summary>
    /// Sets IsValid false on each wrapper in the list.
    /// </summary>
    protected override void DisableElement()
    {
      foreach (var connectionPoint in connectionPoints)
      {
        connectionPoint.IsValid = false;
      }
    }
    #endregion

    /// <summary>
    /// Same invoke, flag and validity pattern, returning the size of the wrapper list.
    /// </summary>
    int IMAConnectionPoints.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> sTACallWrapper = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAConnectionPoints.get_Count");
          return m_STAInvoker.Call(sTACallWrapper);
        }

        using (new AutomationFlag(true))
        {
          if(IsValid)
          {
            return ((IConnectionPointsInternal)this).Count;
          }
          throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }
      }
    }

    /// <summary>
    /// Same pattern; the enumerator comes from the internal GetEnumerator below.
    /// </summary>
    System.Collections.IEnumerator IMAConnectionPoints.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<System.Collections.IEnumerator> sTACallWrapper = (STAInvoker.STACallWrapper<System.Collections.IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<System.Collections.IEnumerator>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAConnectionPoints.GetEnumerator");
        return m_STAInvoker.Call(sTACallWrapper);
      }

      using (new AutomationFlag(true))
      {
        if(IsValid)
        {
          return ((IConnectionPointsInternal)this).GetEnumerator();
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    /// <summary>
    /// Same pattern; Variable passes through to the internal Item unchanged.
    /// </summary>
    object IMAConnectionPoints.Item(object Variable)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<object, object> sTACallWrapper = (STAInvoker.STACallWrapper<object, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAConnectionPoints.Item");
        return m_STAInvoker.Call(sTACallWrapper, Variable);
      }

      using (new AutomationFlag(true))
      {
        if(IsValid)
        {
          return ((IConnectionPointsInternal)this).Item(Variable);
        }
        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
      }
    }

    #region IConnectionPointsInternal Members

    public int Count
    {
      get { return connectionPoints.Count; }
    }

    /// <summary>
    /// Wraps the generic list enumerator in GenericEnumeratorWrapper to return it as a non-generic
    /// IEnumerator.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
      return new GenericEnumeratorWrapper(connectionPoints.GetEnumerator());
    }

    /// <summary>
    /// Accepts only a boxed int or double, used as a zero-based index into the wrapper list.
    /// </summary>
    public object Item(object Variable)
    {
      if (Variable is int)
      {
        int index = (int)Variable;

        if (index < 0 || index >= connectionPoints.Count)
        {
          throw new System.ArgumentOutOfRangeException();
        }
        return connectionPoints[index];
      }
      else if(Variable is double)
      {
        // The double is truncated toward zero: 1.9 gives index 1, and -0.5 gives 0, which passes
        // the range check and returns the first element.
        int index = (int)(double)Variable;

        if (index < 0 || index >= connectionPoints.Count)
        {
          throw new System.ArgumentOutOfRangeException();
        }
        return connectionPoints[index];
      }

      // Any other argument type lands here, including strings, long and short, because `is int`
      // does not match other numeric types.
      throw new System.ArgumentOutOfRangeException();
    }
    #endregion
  }
}
