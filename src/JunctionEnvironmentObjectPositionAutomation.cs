/*
 * Exposes a junction object's placement (absolute position, absolute angles, relative angles and
 * relative position) and alias registration to COM automation clients. Each explicit interface
 * member first asks m_STAInvoker whether the call must move to another thread; if so, it wraps a
 * call to itself in a delegate and runs it there, and otherwise it opens an AutomationFlag scope,
 * checks IsValid and forwards to the matching implementation property. The implementation
 * properties read and write the wrapped JunctionObject directly. The position setters also read
 * the stored value back and throw when it differs from the requested value by more than
 * MinimalDoubleValue. DisableElement releases the wrapped object.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// This class defines a reference point type based on the junction data type, it represents a positioning type defined by the positioning parameters (see 
  /// "<see cref="IReferencePointPosition"/>.).
  /// </summary>
  /// <remarks>This automation class is the automation wrapper of the core class 'JunctionObject' from module 'ScenarioManagement'.</remarks> 
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IMAJunctionEnvironmentObjectReferencePoint))]
  [ClassInterface(ClassInterfaceType.None)]
  public class JunctionEnvironmentObjectPositionAutomation : AliasElement, IMAJunctionEnvironmentObjectReferencePoint, IJunctionReferencePointEnvironmentObjectInternal,
    IReferencePointXBasedInternal, IReferencePointYBasedInternal,
    IReferencePointAngleXBasedInternal, IReferencePointAngleYBasedInternal, IReferencePointAngleZBasedInternal,
    IReferencePointRelativeXBasedInternal, IReferencePointRelativeYBasedInternal, IReferencePointRelativeZBasedInternal,
    IReferencePointRelativeAngleXBasedInternal, IReferencePointRelativeAngleYBasedInternal, IReferencePointRelativeAngleZBasedInternal,
    IBaseAliasElementInternal
  {
    /// <summary>
    /// the encapsulated object.
    /// </summary>
    private JunctionObject encapsulatedObject;

    /// <summary>
    /// Initializes a new instance of <see cref="JunctionEnvironmentObjectPositionAutomation"/>.
    /// </summary>
    /// <param name="value">The junction object to wrap.</param>
    public JunctionEnvironmentObjectPositionAutomation(JunctionObject value) : base(value)
    {
      // The null check runs only after base(value) has already received the argument, because the
      // base constructor call executes before this body; the field initializer for m_STAInvoker
      // runs even earlier, so the invoker exists before either of them.
      if (value == null)
      {
        // The exception reports "JunctionObject" as the parameter name, not "value", so callers
        // matching on ParamName see that string.
        throw new ArgumentNullException("JunctionObject");
      }
      // The field holds the only reference this class uses to reach the core object; every
      // implementation property below reads or writes through it.
      this.encapsulatedObject = value;
    }

    /// <summary>
    /// The reference is cleared before the base class runs its own disabling, so from this point
    /// the wrapper no longer holds the core object.
    /// </summary>
    protected override void DisableElement()
    {
      // After this assignment the implementation properties have no object to forward to, so
      // callers reach them only through the explicit members, which check IsValid first.
      this.encapsulatedObject = null;
      base.DisableElement();
    }

    #region IMAAbsolutePosition implementation

    double IMAJunctionEnvironmentObjectReferencePoint.X
    {
      get
      {
        // When InvokeRequired is true, the getter does not touch the core object on the calling
        // thread; the nested call made by the invoker re-enters this same getter, where
        // InvokeRequired is expected to be false, so the direct path below then runs once on the
        // invoker's thread.
        if (m_STAInvoker.InvokeRequired)
        {
          // The cast to the COM interface is needed because an explicitly implemented member is
          // reachable only through an interface reference; writing X here would bind to the public
          // property and skip both the thread switch and the validity check.
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).X;
          // Call returns object, so the boxed double is unboxed here; the value is whatever the
          // nested getter produced on the other thread.
          return (double)m_STAInvoker.Call(stacaller);
        }
        // The flag object is disposed when the using block ends, including when the COMException
        // below leaves the block.
        using (new AutomationFlag(true))
        {
          // The simple name X resolves to the public implementation property, not to this explicit
          // member, so there is no recursion.
          if (IsValid) return X;
          // An invalid wrapper surfaces to COM clients as a COMException rather than as a .NET
          // exception from the core object.
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        // The setter uses the void wrapper type and passes the new value as a separate argument,
        // so the lambda parameter v carries it across the thread switch instead of capturing it.
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).X = v;
          // In this branch nothing else happens after the marshalled call; any exception raised by
          // the nested setter, such as ArgumentOutOfRangeException, is left to the invoker to
          // propagate.
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // The write goes through the public X setter, so the read-back tolerance check below
            // also applies to COM callers.
            if (IsValid) X = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Y follows the same thread-switch, flag and validity pattern as X.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.Y
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).Y;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Forwards to the public Y property.
          if (IsValid) return Y;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).Y = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // The write goes through the public Y setter and its tolerance check.
            if (IsValid) Y = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// Z follows the same pattern as X and Y.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.Z
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).Z;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Forwards to the public Z property.
          if (IsValid) return Z;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).Z = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // The write goes through the public Z setter and its tolerance check.
            if (IsValid) Z = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    #region implementation

    /// <summary>
    /// Set or get the X position
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="PlaceableItem.X"/>.</remarks>
    public double X
    {
      get
      {
        // Reads the core object's X as stored, with no conversion.
        return encapsulatedObject.X;
      }
      set
      {
        // The core object may store a value different from the one requested, so the check below
        // compares the stored value with the request.
        encapsulatedObject.X = value;
        // Example: if 15.0 is requested and the core object stores 12.0, then |12.0 - 15.0| = 3.0,
        // which is above MinimalDoubleValue, so the setter throws. A difference at or below
        // MinimalDoubleValue is accepted as equal.
        if (Math.Abs(encapsulatedObject.X - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          // The throw comes after the write, so whatever the core object stored stays in place
          // when the caller sees the exception.
          throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Set or get the Y position
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="PlaceableItem.Y"/>.</remarks>
    public double Y
    {
      get
      {
        return encapsulatedObject.Y;
      }
      set
      {
        // The same read-back rule as X applies to Y.
        encapsulatedObject.Y = value;
        // A stored Y that drifts from the request by more than MinimalDoubleValue is reported as
        // out of range.
        if (Math.Abs(encapsulatedObject.Y - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Set or get the Z position
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="PlaceableItem.Z"/>.</remarks>
    public double Z
    {
      get
      {
        return encapsulatedObject.Z;
      }
      set
      {
        // The same read-back rule as X applies to Z.
        encapsulatedObject.Z = value;
        // A stored Z that drifts from the request by more than MinimalDoubleValue is reported as
        // out of range.
        if (Math.Abs(encapsulatedObject.Z - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
      }
    }
    #endregion
    #endregion

    #region IMAObjectAngularPosition implementation

    /// <summary>
    /// The angle members use the same thread-switch and validity pattern as the position members.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.AngleX
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleX;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // The call goes through the internal angle interface. The class shows no explicit
          // implementation of that interface, so the public AngleX below serves it.
          if (IsValid) return ((IReferencePointAngleXBasedInternal)this).AngleX;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleX = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // The write reaches the public AngleX setter through the internal interface; unlike
            // the position setters it has no read-back check.
            if (IsValid) ((IReferencePointAngleXBasedInternal)this).AngleX = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// AngleY mirrors AngleX, routed through its own internal interface.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.AngleY
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleY;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public AngleY through the internal Y-angle interface.
          if (IsValid) return ((IReferencePointAngleYBasedInternal)this).AngleY;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleY = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public AngleY with no tolerance check.
            if (IsValid) ((IReferencePointAngleYBasedInternal)this).AngleY = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// AngleZ mirrors AngleX, routed through its own internal interface.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.AngleZ
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleZ;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public AngleZ through the internal Z-angle interface.
          if (IsValid) return ((IReferencePointAngleZBasedInternal)this).AngleZ;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).AngleZ = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public AngleZ with no tolerance check.
            if (IsValid) ((IReferencePointAngleZBasedInternal)this).AngleZ = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    #region implementation

    /// <summary>
    /// Set or get the angle in pitch axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.AngleX"/>.</remarks>
    public double AngleX
    {
      get
      {
        // Returns the core object's AngleX unchanged.
        return encapsulatedObject.AngleX;
      }
      set
      {
        // Angle values are passed straight to the core object with no read-back, so any adjustment
        // the core object makes is not reported to the caller.
        encapsulatedObject.AngleX = value;
      }
    }

    /// <summary>
    /// Set or get the angle in roll axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.AngleY"/>.</remarks>
    public double AngleY
    {
      get
      {
        // Returns the core object's AngleY unchanged.
        return encapsulatedObject.AngleY;
      }
      set
      {
        // Passed through with no read-back, the same as AngleX.
        encapsulatedObject.AngleY = value;
      }
    }

    /// <summary>
    /// Set or get the angle in yaw axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.AngleZ"/>.</remarks>
    public double AngleZ
    {
      get
      {
        // Returns the core object's AngleZ unchanged.
        return encapsulatedObject.AngleZ;
      }
      set
      {
        // Passed through with no read-back, the same as AngleX.
        encapsulatedObject.AngleZ = value;
      }
    }
    #endregion
    #endregion

    #region IMAObjectRelativeAngularPosition implementation

    /// <summary>
    /// The relative angle members repeat the pattern and dispatch through the relative-angle
    /// internal interfaces.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeAngleX
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleX;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeAngleX through its internal interface.
          if (IsValid) return ((IReferencePointRelativeAngleXBasedInternal)this).RelativeAngleX;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleX = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeAngleX, which has no tolerance check.
            if (IsValid) ((IReferencePointRelativeAngleXBasedInternal)this).RelativeAngleX = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// RelativeAngleY mirrors RelativeAngleX.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeAngleY
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleY;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeAngleY through its internal interface.
          if (IsValid) return ((IReferencePointRelativeAngleYBasedInternal)this).RelativeAngleY;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleY = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeAngleY, which has no tolerance check.
            if (IsValid) ((IReferencePointRelativeAngleYBasedInternal)this).RelativeAngleY = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }
    /// <summary>
    /// RelativeAngleZ mirrors RelativeAngleX.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeAngleZ
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleZ;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeAngleZ through its internal interface.
          if (IsValid) return ((IReferencePointRelativeAngleZBasedInternal)this).RelativeAngleZ;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeAngleZ = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeAngleZ, which has no tolerance check.
            if (IsValid) ((IReferencePointRelativeAngleZBasedInternal)this).RelativeAngleZ = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    #region implementation

    /// <summary>
    /// Set or get the angle in pitch axes relative to the road axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.RelativeAngleX"/>.</remarks>
    [DataPropertyName("RelativeAngleX")]
    public double RelativeAngleX
    {
      get
      {
        // Returns the core object's RelativeAngleX unchanged.
        return encapsulatedObject.RelativeAngleX;
      }
      set
      {
        // Passed straight to the core object; the caller is not told if the stored value differs.
        encapsulatedObject.RelativeAngleX = value;
      }
    }

    /// <summary>
    /// Set or get the angle in roll axes relative to the road axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.RelativeAngleY"/>.</remarks>
    [DataPropertyName("RelativeAngleY")]
    public double RelativeAngleY
    {
      get
      {
        // Returns the core object's RelativeAngleY unchanged.
        return encapsulatedObject.RelativeAngleY;
      }
      set
      {
        // Passed straight to the core object with no read-back.
        encapsulatedObject.RelativeAngleY = value;
      }
    }

    /// <summary>
    /// Set or get the angle in yaw axes relative to the road axes (relative z)
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.RelativeAngleZ"/>.</remarks>
    [DataPropertyName("RelativeAngleZ")]
    public double RelativeAngleZ
    {
      get
      {
        // Returns the core object's RelativeAngleZ unchanged.
        return encapsulatedObject.RelativeAngleZ;
      }
      set
      {
        // Passed straight to the core object with no read-back.
        encapsulatedObject.RelativeAngleZ = value;
      }
    }
    #endregion
    #endregion

    #region IMARelativePosition implementation

    /// <summary>
    /// The relative position members repeat the pattern and dispatch through the relative-position
    /// internal interfaces.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeX
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeX;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeX through its internal interface.
          if (IsValid) return ((IReferencePointRelativeXBasedInternal)this).RelativeX;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeX = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeX, so the read-back tolerance check applies.
            if (IsValid) ((IReferencePointRelativeXBasedInternal)this).RelativeX = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    /// <summary>
    /// RelativeY mirrors RelativeX.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeY
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeY;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeY through its internal interface.
          if (IsValid) return ((IReferencePointRelativeYBasedInternal)this).RelativeY;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeY = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeY, so the read-back tolerance check applies.
            if (IsValid) ((IReferencePointRelativeYBasedInternal)this).RelativeY = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }
    /// <summary>
    /// RelativeZ mirrors RelativeX.
    /// </summary>
    double IMAJunctionEnvironmentObjectReferencePoint.RelativeZ
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<double> stacaller = () => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeZ;
          return (double)m_STAInvoker.Call(stacaller);
        }
        using (new AutomationFlag(true))
        {
          // Resolves to the public RelativeZ through its internal interface.
          if (IsValid) return ((IReferencePointRelativeZBasedInternal)this).RelativeZ;
          throw new COMException("Object is invalid.");
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapperVoid<double> stacaller = v => ((IMAJunctionEnvironmentObjectReferencePoint)this).RelativeZ = v;
          m_STAInvoker.Call(stacaller, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // Writes the public RelativeZ, so the read-back tolerance check applies.
            if (IsValid) ((IReferencePointRelativeZBasedInternal)this).RelativeZ = value;
            else throw new COMException("Object is invalid.");
          }
        }
      }
    }

    #region implementation
    /// <summary>
    /// Set or get the X position relative to the road axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="JunctionObject.RelativeX"/>.</remarks>
    [DataPropertyName("RelativeX")]
    public double RelativeX
    {
      get
      {
        // Reads the core object's RelativeX as stored.
        return encapsulatedObject.RelativeX;
      }
      set
      {
        // As with X, the core object may store something other than the request, so the value is
        // read back below.
        encapsulatedObject.RelativeX = value;
        // Example: requesting 2.5 while the core object keeps 0.0 gives a difference of 2.5; if
        // that exceeds MinimalDoubleValue, the setter throws after the write has already happened.
        if (Math.Abs(encapsulatedObject.RelativeX - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Set or get the Y position relative to the road axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="JunctionObject.RelativeY"/>.</remarks>
    [DataPropertyName("RelativeY")]
    public double RelativeY
    {
      get
      {
        return encapsulatedObject.RelativeY;
      }
      set
      {
        // The same read-back rule as RelativeX applies to RelativeY.
        encapsulatedObject.RelativeY = value;
        // A stored RelativeY that differs from the request by more than MinimalDoubleValue raises
        // ArgumentOutOfRangeException, leaving the stored value as it is.
        if (Math.Abs(encapsulatedObject.RelativeY - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Set or get the Z position relative to the road axes
    /// </summary>
    /// <remarks>This property is the wrapper property of the core property <see cref="EnvironmentObject.RelativeZ"/>.</remarks>
    [DataPropertyName("RelativeZ")]
    public double RelativeZ
    {
      get
      {
        // The cast binds the call to EnvironmentObject's RelativeZ member. If JunctionObject
        // declared its own member of that name with new, the cast would bypass it; both the getter
        // and the setter use the same cast, so they address the same member.
        return ((EnvironmentObject)encapsulatedObject).RelativeZ;
      }
      set
      {
        ((EnvironmentObject)encapsulatedObject).RelativeZ = value;
        // The read-back also goes through the cast, so it compares against the same member that
        // was just written.
        if (Math.Abs(((EnvironmentObject)encapsulatedObject).RelativeZ - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
        {
          // A stored RelativeZ outside MinimalDoubleValue of the request is reported here after
          // the write.
          throw new ArgumentOutOfRangeException();
        }
      }
    }
    #endregion
    #endregion

    #region IMAAlias implementation
    /// <summary>
    /// The alias member follows the same pattern as the properties, and the property name passed in
    /// is carried across the thread switch as the delegate's argument.
    /// </summary>
    bool IMAJunctionEnvironmentObjectReferencePoint.AddAlias(string PropertyName)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, string> stacaller = name => ((IMAJunctionEnvironmentObjectReferencePoint)this).AddAlias(name);
        // The nested call's bool result comes back boxed and is unboxed here.
        return (bool)m_STAInvoker.Call(stacaller, PropertyName);
      }
      using (new AutomationFlag(true))
      {
        // The result of the internal alias interface's AddAlias is returned unchanged; this class
        // adds no checks on PropertyName before the call.
        if (IsValid) return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
        // An invalid wrapper makes alias registration fail with a COMException instead of
        // returning false.
        throw new COMException("Object is invalid.");
      }
    }
    #endregion

    /// <summary>
    /// <see cref="STAInvoker"/> to invoke methods in correct thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
  }
}
