/*
 * Exposes a junction's start position to COM automation clients by wrapping the JunctionPosition
 * passed to the constructor, which it also keeps in its own field. The public X, Y, Z and AngleZ
 * members read and write that position, with AngleZ limited to -180 to 180. The reference-point
 * interfaces map to these same public members. The explicit IMAJunctionStartParameter members
 * route COM calls. When m_STAInvoker reports InvokeRequired they rebuild themselves as delegates
 * for m_STAInvoker.Call; otherwise they open an AutomationFlag scope, throw a COMException if
 * IsValid is false and forward through the matching reference-point interface. DisableElement
 * clears the stored position.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;

/// <summary>
/// No class interface is generated, so IMAJunctionStartParameter is the default interface COM
/// clients see.
/// </summary>
[ComVisible(true)]
[ComDefaultInterface(typeof(Automation.IMAJunctionStartParameter))]
[ClassInterface(ClassInterfaceType.None)]
public class JunctionStartParameterAutomation : AliasElement,
                                                 Automation.IMAJunctionStartParameter,
                                                 IJunctionStartParameterInternal,
                                                 IReferencePointXBasedInternal,
                                                 IReferencePointYBasedInternal,
                                                 IReferencePointZBasedInternal,
                                                 IReferencePointAngleZBasedInternal,
                                                 IBaseAliasElementInternal

{
    /// <summary>
    /// Text of the COMException raised by every COM-facing member when IsValid is false.
    /// </summary>
    private const string InvalidObjectMessage = "Object is invalid.";

    #region Constructor
    public JunctionStartParameterAutomation(JunctionPosition value)
        : base(value)
    {
        // Null is rejected here with ArgumentNullException; the base constructor has already
        // received the argument by this point.
        if (value == null)
        {
            throw new ArgumentNullException("Value");
        }

        // The position is kept here as well as passed to the base, so the members below can use it
        // as JunctionPosition without a cast.
        encapsulatedObject = value;
    }
    #endregion

    /// <summary>
    /// Clears the stored position before the base disables the element; the public members
    /// dereference encapsulatedObject without a null check, so after this they throw
    /// NullReferenceException if called.
    /// </summary>
    protected override void DisableElement()
    {
        encapsulatedObject = null;
        base.DisableElement();
    }

    #region IJunctionStartParameterInternal Members
    [DataPropertyName("X")]
    public double X
    {
        // X and Y are read from JunctionPosition itself, while Z and AngleZ below go through a
        // cast to Position.
        get { return encapsulatedObject.X; }
        set { encapsulatedObject.X = value; }
    }

    [DataPropertyName("Y")]
    public double Y
    {
        get { return encapsulatedObject.Y; }
        set { encapsulatedObject.Y = value; }
    }

    [DataPropertyName("Z")]
    public double Z
    {
        // The cast throws InvalidCastException if the stored JunctionPosition is not a Position.
        get { return ((Position)encapsulatedObject).Z; }
        set { ((Position)encapsulatedObject).Z = value; }
    }

    [DataPropertyName("AngleZ")]
    public double AngleZ {
        get
        {
            return ((Position)encapsulatedObject).AngleZ;
        }
        set
        {
            // Values whose magnitude exceeds 180 are rejected, so the accepted range is -180 to
            // 180 inclusive: 180 and -180 pass, while 180.5 throws. NaN passes the test, because
            // any comparison with NaN is false.
            if (Math.Abs(value) > 180)
            {
                // The exception carries no parameter name or message, and the stored angle is left
                // unchanged.
                throw new ArgumentOutOfRangeException();
            }

            ((Position)encapsulatedObject).AngleZ = value;
        }
    }

    #endregion

    #region Automation.IMAJunctionStartParameter Members
    double Automation.IMAJunctionStartParameter.AngleZ
    {
        get
        {
            // On the invoker path this getter is rebuilt from its full explicit name and run by
            // m_STAInvoker.Call; the string must match namespace, interface and get_ prefix
            // exactly or CreateDelegate throws ArgumentException.
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.get_AngleZ");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                // Because this class re-declares the interface, it maps to the public AngleZ
                // above, so COM reads go through the same code as internal ones.
                return ((IReferencePointAngleZBasedInternal)this).AngleZ;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.set_AngleZ");
                // Setters use the void wrapper and return right after Call so the direct path
                // below does not write the value a second time.
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            // The write goes through the public AngleZ setter, so its -180 to 180 check also
            // applies to COM callers, and an ArgumentOutOfRangeException from there leaves this
            // block with the flag scope disposed.
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IReferencePointAngleZBasedInternal)this).AngleZ = value;
            }
        }
    }

    /// <summary>
    /// X, Y and Z below follow the AngleZ pattern, each forwarding through its own reference-point
    /// interface to the public member of the same name.
    /// </summary>
    double Automation.IMAJunctionStartParameter.X
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.get_X");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IReferencePointXBasedInternal)this).X;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.set_X");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IReferencePointXBasedInternal)this).X = value;
            }
        }
    }

    double Automation.IMAJunctionStartParameter.Y
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.get_Y");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IReferencePointYBasedInternal)this).Y;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.set_Y");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IReferencePointYBasedInternal)this).Y = value;
            }
        }
    }

    double Automation.IMAJunctionStartParameter.Z
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.get_Z");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                // The public Z uses the Position cast, so an InvalidCastException from there
                // reaches the COM caller through this getter.
                return ((IReferencePointZBasedInternal)this).Z;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.set_Z");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IReferencePointZBasedInternal)this).Z = value;
            }
        }
    }

    /// <summary>
    /// Returns the alias element's AddAlias result for PropertyName; on the invoker path the name
    /// is passed as the delegate's only argument.
    /// </summary>
    bool Automation.IMAJunctionStartParameter.AddAlias(string PropertyName)
    {
        if (m_STAInvoker.InvokeRequired)
        {
            var call = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(
                typeof(STAInvoker.STACallWrapper<bool, string>), this,
                "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionStartParameter.AddAlias");
            return m_STAInvoker.Call<bool, string>(call, PropertyName);
        }

        using (new AutomationFlag(true))
        {
            if (!IsValid)
            {
                throw new COMException(InvalidObjectMessage);
            }
            return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
        }
    }
    #endregion

    /// <summary>
    /// Set by the constructor and cleared by DisableElement; it is the only reference this class
    /// itself holds to the position.
    /// </summary>
    private JunctionPosition encapsulatedObject;

    /// <summary>
    /// One invoker per instance, consulted by every COM-facing member before the position is
    /// touched.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
}
