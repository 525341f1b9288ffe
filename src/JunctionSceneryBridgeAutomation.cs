/*
 * Exposes a bridge scenery element to COM automation clients by wrapping the environment section
 * passed to the constructor. The public Margin and Height members read and write the wrapped
 * object directly after casting it to IESBridge. They do no thread or validity check. The explicit
 * IMAJunctionSceneryBridge members are the COM-facing path. Each first asks m_STAInvoker whether
 * InvokeRequired and, if so, rebuilds itself as a delegate and hands it to m_STAInvoker.Call.
 * Otherwise it opens an AutomationFlag scope, rejects an invalid object with a COMException and
 * forwards to the internal members.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;

/// <summary>
/// ClassInterfaceType.None stops a class interface from being generated, so COM clients reach this
/// object through IMAJunctionSceneryBridge as its default interface.
/// </summary>
[ComVisible(true)]
[ComDefaultInterface(typeof(Automation.IMAJunctionSceneryBridge))]
[ClassInterface(ClassInterfaceType.None)]
public class JunctionSceneryBridgeAutomation : JunctionSceneryBase, Automation.IMAJunctionSceneryBridge,
                                               IJunctionSceneryBridgeInternal,
                                               IBaseAliasElementInternal
{
    /// <summary>
    /// Text of the COMException that every COM-facing member below throws when IsValid is false.
    /// </summary>
    private const string InvalidObjectMessage = "Object is invalid.";

    public JunctionSceneryBridgeAutomation(IEnvironmentSection scenery)
        : base(scenery)
    {
    }

    #region IJunctionSceneryBridgeInternal Members
    [DataPropertyName("Margin")]
    public double Margin
    {
        get
        {
            // The cast throws InvalidCastException if the encapsulated object is not an IESBridge,
            // so the section given to the constructor has to be one for Margin and Height to work.
            return ((IESBridge)EncapsulatedObject).Margin;
        }
        set
        {
            ((IESBridge)EncapsulatedObject).Margin = value;
        }
    }

    [DataPropertyName("Height")]
    public double Height
    {
        get
        {
            return ((IESBridge)EncapsulatedObject).Height;
        }
        set
        {
            ((IESBridge)EncapsulatedObject).Height = value;
        }
    }
    #endregion

    #region Automation.IMAJunctionSceneryBridge Members
    double Automation.IMAJunctionSceneryBridge.Height
    {
        get
        {
            // When InvokeRequired is true the value is not read here; this accessor is looked up
            // by name and passed to m_STAInvoker.Call, whose return value becomes the result.
            if (m_STAInvoker.InvokeRequired)
            {
                // Delegate.CreateDelegate binds by method name, and this string must match the
                // full name of the explicit implementation, including namespace, interface and the
                // get_ prefix; a rename only shows up as an ArgumentException when this branch
                // runs.
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.get_Height");
                return m_STAInvoker.Call<double>(call);
            }

            // The AutomationFlag is disposed when the using block ends, including when the
            // COMException below is thrown.
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                // Forwards to the public Height, which reads the bridge directly.
                return ((IJunctionSceneryBridgeInternal)this).Height;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.set_Height");
                // A setter has no result, so the void wrapper is used, and the method returns
                // right after Call so the direct path below does not write the value a second
                // time.
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionSceneryBridgeInternal)this).Height = value;
            }
        }
    }

    /// <summary>
    /// Margin follows the same path as Height: invoker check, flag scope, validity check, then the
    /// public Margin.
    /// </summary>
    double Automation.IMAJunctionSceneryBridge.Margin
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.get_Margin");
                return m_STAInvoker.Call<double>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IJunctionSceneryBridgeInternal)this).Margin;
            }
        }
        set
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid<double>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.set_Margin");
                m_STAInvoker.Call<double>(call, value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                ((IJunctionSceneryBridgeInternal)this).Margin = value;
            }
        }
    }

    /// <summary>
    /// Type has no setter here, so COM clients can read the scenery type but cannot change it
    /// through this interface.
    /// </summary>
    JunctionSceneryTypes Automation.IMAJunctionSceneryBridge.Type
    {
        get
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapper<JunctionSceneryTypes>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<JunctionSceneryTypes>), this,
                    "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.get_Type");
                return m_STAInvoker.Call<JunctionSceneryTypes>(call);
            }

            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException(InvalidObjectMessage);
                }
                return ((IJunctionSceneryBridgeInternal)this).Type;
            }
        }
    }

    /// <summary>
    /// Returns whatever the alias element's AddAlias returns for PropertyName; on the invoker path
    /// the name is passed unchanged as the delegate's single argument.
    /// </summary>
    bool Automation.IMAJunctionSceneryBridge.AddAlias(string PropertyName)
    {
        if (m_STAInvoker.InvokeRequired)
        {
            var call = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(
                typeof(STAInvoker.STACallWrapper<bool, string>), this,
                "torneTec.ModelDesk.RoadGenerator.Automation.IMAJunctionSceneryBridge.AddAlias");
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
    /// Each wrapper instance creates its own invoker, and every COM-facing member consults it
    /// before touching the wrapped object.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();
}
