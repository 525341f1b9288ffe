using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
  /// <summary>
  /// Automation element of an altitude parameter.
  /// </summary>
  [ComVisible(true)]                /*! Allows the visiblity of interfaces by COM, if there is no objekt creatable from the interface. */
  [ComDefaultInterface(typeof(IMAHeightPoint))]		/*! Default interface returned for late binding. */
  [ClassInterface(ClassInterfaceType.None)] /*! Prevents early binding. All interfaces are not available in an object-orientated manner. */
  public class HeightPointAutomation : AliasElement, IMAHeightPoint, IHeightPointInternal, IBaseAliasElementInternal
  {
    #region Private variables

    /// <summary>
    /// Helper to invoke delegates in right thread context.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion


    #region ctor, dtor


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="height"> The height.</param>
    public HeightPointAutomation(Height height)
      : base(height)
    {
      // Reject null here so that EncapsulatedObject is null only after DisableElement, which is
      // what IsValid callers rely on.
      if (height == null) throw new ArgumentNullException("height");

      EncapsulatedObject = height;
    }

    #endregion


    #region Public parameters


    /// <summary>
    /// The height.
    /// </summary>
    public Height EncapsulatedObject { get; private set; }

    #endregion


    #region Overrides


    /// <summary>
    /// Invalidates the wrapper object.
    /// </summary>
    protected override void DisableElement()
    {
      // Drop the model reference before the base class disables the element, so the wrapped height
      // is no longer reachable once the element counts as invalid.
      EncapsulatedObject = null;

      base.DisableElement();
    }

    #endregion


    #region Property implementation

    /// <summary>
    /// The gradient of the transition to the <see cref="IMAHeightPoint.Height"/>. [%]
    /// </summary>
    /// <remarks>
    /// <para>Unit: [%]</para>
    /// <para>Euqals-Operator: Doubles are compared with an epsilon.</para>
    /// <para>Exceptions: <see cref="ArgumentOutOfRangeException"/> - Gradient out of range.</para>
    /// </remarks>
    [DataPropertyName("SlopeGradient")]
    public double Gradient
    {
      get { return EncapsulatedObject.SlopeGradient; }
      set
      {
        EncapsulatedObject.SlopeGradient = value;
        // Write first, then read back: the model may clamp or reject the value rather than throw,
        // so a difference above the configured minimal double value means the value was not
        // accepted. The model keeps whatever it stored, and only the caller is told by
        // ArgumentOutOfRangeException.
        if (Math.Abs(EncapsulatedObject.SlopeGradient - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) throw new ArgumentOutOfRangeException("Gradient out of range.");
      }
    }


    /// <summary>
    /// The height that will be reached at the entry <see cref="IMAHeightPoint.S"/>. [m]
    /// </summary>
    /// <remarks>
    /// <para>Unit: [m]</para>
    /// <para>Euqals-Operator: Doubles are compared with an epsilon.</para>
    /// <para>Exceptions: <see cref="ArgumentOutOfRangeException"/> - Height out of range.</para>
    /// </remarks>
    [DataPropertyName("H")]
    public double Height
    {
      get { return EncapsulatedObject.H; }
      set
      {
        EncapsulatedObject.H = value;
        // Same read-back check as Gradient: a height the model adjusts by more than the minimal
        // double value raises an error after the stored value has already changed.
        if (Math.Abs(EncapsulatedObject.H - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) throw new ArgumentOutOfRangeException("Height out of range.");
      }
    }


    /// <summary>
    /// The data point at which the elevation reaches <see cref="IMAHeightPoint.Height"/>. [m]
    /// </summary>
    /// <remarks>
    /// <para>Unit: [m]</para>
    /// <para>Euqals-Operator: Doubles are compared with an epsilon.</para>
    /// <para>Exceptions: <see cref="ArgumentOutOfRangeException"/> - S out of range.</para>
    /// </remarks>
    [DataPropertyName("S")]
    public double S
    {
      get { return EncapsulatedObject.S; }
      set
      {
        EncapsulatedObject.S = value;
        // Same read-back check; S is the position along the road, and a value the model moves or
        // refuses is reported as out of range.
        if (Math.Abs(EncapsulatedObject.S - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) throw new ArgumentOutOfRangeException("S out of range.");
      }
    }


    /// <summary>
    /// The alternative setting of the gradient of the transition to the <see cref="IMAHeightPoint.Height"/>. Affects <see cref="IMAHeightPoint.Gradient"/>. [deg]
    /// </summary>
    /// <remarks>
    /// <para>Unit: [deg]</para>
    /// <para>Euqals-Operator: Doubles are compared with an epsilon.</para>
    /// <para>Exceptions: <see cref="ArgumentOutOfRangeException"/> - Slope out of range.</para>
    /// </remarks>
    [DataPropertyName("SlopeAngle")]
    public double Slope
    {
      get { return EncapsulatedObject.SlopeAngle; }
      set
      {
        EncapsulatedObject.SlopeAngle = value;
        // Setting the angle also changes Gradient through the model, so after a rejected value
        // both properties reflect what the model kept, not the input.
        if (Math.Abs(EncapsulatedObject.SlopeAngle - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) throw new ArgumentOutOfRangeException("Slope out of range.");
      }
    }


    /// <summary>
    /// The default distance between two height points. [m]
    /// </summary>
    /// <remarks>
    /// <para>Unit: [m]</para>
    /// <para>Euqals-Operator: Doubles are compared with an epsilon.</para>
    /// <para>Exceptions: <see cref="ArgumentOutOfRangeException"/> - Transition length out of range.</para>
    /// </remarks>
    [DataPropertyName("TransitionLength")]
    public double TransitionLength
    {
      get { return EncapsulatedObject.TransitionLength; }
      set
      {
        EncapsulatedObject.TransitionLength = value;
        // Same read-back check; TransitionLength is the requested length, while
        // ActualTransitionLength reports the one the model actually applies.
        if (Math.Abs(EncapsulatedObject.TransitionLength - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) throw new ArgumentOutOfRangeException("Transition length out of range.");
      }
    }


    /// <summary>
    /// The real transition length activated at the transition to the <see cref="IMAHeightPoint.Height"/>. [m]
    /// </summary>
    public double ActualTransitionLength
    {
      get { return EncapsulatedObject.ActualTransitionLength; }
    }

    #endregion

    #region IMAHeightPoint Members

    /// <summary>
    /// Read-only on the COM interface; the actual length is derived by the model and cannot be set.
    /// </summary>
    double IMAHeightPoint.ActualTransitionLength
    {
      get
      {
        // COM calls can arrive on any thread; this marshals the call to the main thread and
        // re-enters the same interface member there, so the validity check below always runs on
        // that thread.
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).ActualTransitionLength; };
          return m_STAInvoker.Call(dlg);
        }

        // The flag marks the model access as coming from automation for the whole scope and is
        // released by using even when an exception is thrown.
        using (new AutomationFlag(true))
        {
          // After DisableElement the encapsulated object is null, so this check must come before
          // any property access to turn a null dereference into a COM error.
          if (IsValid)
          {
            return ActualTransitionLength;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
    }

    double IMAHeightPoint.Gradient
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).Gradient; };
          return m_STAInvoker.Call(dlg);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return Gradient;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The value is passed as a delegate argument rather than captured, and the delegate
          // calls back into this interface setter so the thread and validity checks are repeated
          // on the main thread.
          STACallWrapperVoid<double> dlg = delegate(double a)
                                             { ((IMAHeightPoint)this).Gradient = a; };
          m_STAInvoker.Call(dlg, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            // The public setter performs the read-back check, so an out-of-range value still
            // surfaces to the COM caller as ArgumentOutOfRangeException.
            if (IsValid)
              Gradient = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    double IMAHeightPoint.Height
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).Height; };
          return m_STAInvoker.Call(dlg);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return Height;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> dlg = delegate(double a)
                                             { ((IMAHeightPoint)this).Height = a; };
          m_STAInvoker.Call(dlg, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            if (IsValid)
              Height = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    double IMAHeightPoint.S
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).S; };
          return m_STAInvoker.Call(dlg);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return S;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> dlg = delegate(double a)
                                             { ((IMAHeightPoint)this).S = a; };
          m_STAInvoker.Call(dlg, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            if (IsValid)
              S = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    double IMAHeightPoint.Slope
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).Slope; };
          return m_STAInvoker.Call(dlg);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return Slope;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> dlg = delegate(double a)
                                             { ((IMAHeightPoint)this).Slope = a; };
          m_STAInvoker.Call(dlg, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            if (IsValid)
              Slope = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    double IMAHeightPoint.TransitionLength
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<double> dlg = delegate()
          { return ((IMAHeightPoint)this).TransitionLength; };
          return m_STAInvoker.Call(dlg);
        }

        using (new AutomationFlag(true))
        {
          if (IsValid)
          {
            return TransitionLength;
          }
          else
            throw new COMException("Object is invalid.");

        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapperVoid<double> dlg = delegate(double a)
                                             { ((IMAHeightPoint)this).TransitionLength = a; };
          m_STAInvoker.Call(dlg, value);
        }
        else
        {
          using (new AutomationFlag(true))
          {
            if (IsValid)
              TransitionLength = value;
            else
              throw new COMException("Object is invalid.");
          }
        }
      }
    }

    #endregion

    #region IBaseAliasElement Members

    /// <summary>
    /// Adds an alias for the named property through the internal alias interface, with the same
    /// main-thread marshaling and validity check as the properties.
    /// </summary>
    bool IMAHeightPoint.AddAlias(string PropertyName)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<bool, string> dlg = delegate(string a)
        { return ((IMAHeightPoint)this).AddAlias(a); };
        return m_STAInvoker.Call(dlg, PropertyName);
      }

      using (new AutomationFlag(true))
      {
        if (IsValid)
        {
          // Explicit cast selects the internal interface implementation; calling the COM member
          // again here would recurse.
          return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
        }
        else
          throw new COMException("Object is invalid.");
      }
    }

    #endregion
  }
}
