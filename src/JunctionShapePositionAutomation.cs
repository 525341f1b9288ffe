/*
 * Exposes a junction shape's position to COM automation clients by wrapping the JunctionShape
 * passed to the constructor. The public X, Y, RelativeX and RelativeY members cast the wrapped
 * object and read or write the same-named members of that shape directly. They do no thread or
 * validity check. The explicit IMAJunctionShapePosition members give COM callers the same four
 * values plus AddAlias, and each follows one pattern. If m_STAInvoker reports InvokeRequired, the
 * member wraps itself in a delegate and routes the call through m_STAInvoker.Call. Otherwise it
 * opens an AutomationFlag scope, throws a COMException when IsValid is false and forwards to the
 * public member.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;

/// <summary>
/// With ClassInterfaceType.None no class interface is generated, so COM clients reach this object
/// through IMAJunctionShapePosition as its default interface.
/// </summary>
[ComVisible(true)]
[ComDefaultInterface(typeof(Automation.IMAJunctionShapePosition))]
[ClassInterface(ClassInterfaceType.None)]
public class JunctionShapePositionAutomation : ShapePositionBase, Automation.IMAJunctionShapePosition,
                                               IJunctionShapePositionInternal,
                                               IBaseAliasElementInternal
{
    /// <summary>
    /// Shared text for every COMException thrown from the COM-facing members below.
    /// </summary>
    private const string InvalidObjectMessage = "Object is invalid.";

    /// <summary>
    /// The shape is handed to ShapePositionBase; this class keeps no reference of its own and reads
    /// EncapsulatedObject instead.
    /// </summary>
    public JunctionShapePositionAutomation(JunctionShape shape) : base(shape)
    {
    }

    #region IJunctionShapePositionInternal Members

    [DataPropertyName("X")]
    public double X
    {
        // The cast to JunctionShape throws InvalidCastException if EncapsulatedObject holds
        // anything else.
        get { return ((JunctionShape)EncapsulatedObject).X; }
        set { ((JunctionShape)EncapsulatedObject).X = value; }
    }

    [DataPropertyName("Y")]
    public double Y
    {
        get { return ((JunctionShape)EncapsulatedObject).Y; }
        set { ((JunctionShape)EncapsulatedObject).Y = value; }
    }

    [DataPropertyName("RelativeX")]
    public double RelativeX
    {
        // Relative and absolute coordinates are separate members on the shape; this wrapper passes
        // each through unchanged and does no conversion between them.
        get { return ((JunctionShape)EncapsulatedObject).RelativeX; }
        set { ((JunctionShape)EncapsulatedObject).RelativeX = value; }
    }

    [DataPropertyName("RelativeY")]
    public double RelativeY
    {
        get { return ((JunctionShape)EncapsulatedObject).RelativeY; }
        set { ((JunctionShape)EncapsulatedObject).RelativeY = value; }
    }
    #endregion

    #region Automation.IMAJunctionShapePosition Members

    double Automation.IMAJunctionShapePosition.RelativeX
    {
        get
        {
            // On the invoker path the accessor is rebuilt as a delegate from its full explicit
            // name and run by m_STAInvoker.Call; the direct path below is taken only when no
            // invoke is required.
            if (m_STAInvoker.InvokeRequired)
            {
                // The name string must match the explicit implementation exactly, including the
                // Automation namespace and the get_ prefix; a mismatch makes CreateDelegate throw
                // ArgumentException when this branch runs.
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.get_RelativeX");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                // The validity check runs inside the flag scope, so the flag is already set when
                // the exception is thrown and is released by the using block.
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                // Forwards to the public RelativeX, which reads the shape directly.
                return ((IJunctionShapePositionInternal)this).RelativeX;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.set_RelativeX");
                // Setters use the void wrapper and return right after Call so the direct path
                // below does not write the value a second time.
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionShapePositionInternal)this).RelativeX = value;
            }
        }
    }

    /// <summary>
    /// RelativeY, X and Y below repeat the RelativeX pattern; only the delegate name and the
    /// forwarded member differ.
    /// </summary>
    double Automation.IMAJunctionShapePosition.RelativeY
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.get_RelativeY");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IJunctionShapePositionInternal)this).RelativeY;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.set_RelativeY");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionShapePositionInternal)this).RelativeY = value;
            }
        }
    }

    double Automation.IMAJunctionShapePosition.X
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.get_X");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IJunctionShapePositionInternal)this).X;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The set_X name targets this very setter; a block copied from another property
                // without changing the string would route the call to the wrong member.
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.set_X");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionShapePositionInternal)this).X = value;
            }
        }
    }

    double Automation.IMAJunctionShapePosition.Y
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.get_Y");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                // Forwards to the public Y, which reads the shape's Y directly.
                return ((IJunctionShapePositionInternal)this).Y;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.set_Y");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionShapePositionInternal)this).Y = value;
            }
        }
    }

    /// <summary>
    /// Returns the bool from the alias element's AddAlias for PropertyName, which is passed through
    /// as the delegate's only argument when the invoker path is taken.
    /// </summary>
    bool Automation.IMAJunctionShapePosition.AddAlias(string PropertyName)
    {
        if (m_STAInvoker.InvokeRequired)
        {
            var call = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(
                typeof(STAInvoker.STACallWrapper<bool, string>), this,
                "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionShapePosition.AddAlias");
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
    /// One invoker per wrapper instance, created with the object and read by every COM-facing
    /// member before it touches the shape.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
}
