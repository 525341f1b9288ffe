/*
 * Exposes an alley environment section to COM automation clients through IMAAlleyScenery, and
 * gives internal code typed access to the alley's tree line, reflector post and bridge. The
 * constructor accepts only an Alley-typed section and wraps its three sub-objects in child
 * automation objects once, keeping them in fields. Every explicit IMAAlleyScenery member follows
 * one pattern. If m_STAInvoker reports InvokeRequired, the member re-enters itself through the
 * invoker. Otherwise it holds an AutomationFlag for the call, checks IsValid, forwards to an
 * internal scenery interface, and throws COMException when invalid. DisableElement marks the three
 * children invalid before the element itself, so wrappers already handed out stop working along
 * with it.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Alley scenery.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAAlleyScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class AlleySceneryAutomation : PredefinedSceneryBase, IMAAlleyScenery, IAlleySceneryInternal
    {
        /// <summary>
        /// Shared by every IMAAlleyScenery member: when InvokeRequired is true, the member hands a
        /// delegate to itself to Call and returns that result instead of running its body on the
        /// current thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Created once in the constructor from the alley's TreeLine and invalidated in
        /// DisableElement; both the internal and the COM TreeLine properties return this same
        /// instance.
        /// </summary>
        private TreeLineAutomation treeLine;

        /// <summary>
        /// Same lifetime as treeLine: built from the alley's ReflectorPost in the constructor and
        /// switched off in DisableElement.
        /// </summary>
        private ReflectorPostAutomation reflectorPost;
        /// <summary>
        /// Same lifetime as treeLine: built from the alley's Bridge in the constructor and switched
        /// off in DisableElement.
        /// </summary>
        private BridgeItemAutomation bridgeItem;

        /// <summary>
        /// Read-only on the COM side; it returns the cached bridge wrapper, not a new object per
        /// call.
        /// </summary>
        IMABridgeItem IMAAlleyScenery.Bridge
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match the metadata name of this explicit getter exactly,
                    // namespace included. If the interface or namespace is renamed, CreateDelegate
                    // no longer finds the method and throws ArgumentException at run time, not at
                    // compile time.
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<IMABridgeItem>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMABridgeItem>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_Bridge");
                    return m_STAInvoker.Call(d);
                }

                // A using declaration keeps the flag alive until the getter returns or throws, so
                // it is disposed on every exit path, including the COMException below.
                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                // IsValid becomes false once DisableElement has run, after which every COM member
                // of this object ends in the COMException.
                if (IsValid)
                {
                    // The internal property is typed IBridgeItemInternal, so this cast works only
                    // because the stored BridgeItemAutomation also implements IMABridgeItem;
                    // otherwise it would throw InvalidCastException.
                    return (IMABridgeItem)Bridge;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Forwards to the IPredefinedSceneryInternal implementation. The explicit cast selects
        /// that interface's member; a plain call could not reach it from here.
        /// </summary>
        double IMAAlleyScenery.EmbankmentWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same name-bound delegate as in the Bridge getter; only the property part of
                    // the string and the generic return type change.
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_EmbankmentWidth");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IPredefinedSceneryInternal)this).EmbankmentWidth;
                }

                throw new COMException("Object is invalid.");
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters bind to the void wrapper and pass value as the call's argument, so
                    // the marshalled call receives the same value.
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.set_EmbankmentWidth");
                    m_STAInvoker.Call(d, value);
                    // The early return stops the setter from also writing locally after the
                    // marshalled call has already done so.
                    return;
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    ((IPredefinedSceneryInternal)this).EmbankmentWidth = value;
                    return;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Read-only here; the index comes from the IBaseSceneryInternal view of this object.
        /// </summary>
        int IMAAlleyScenery.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_Index");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).Index;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Both accessors go through IBaseSceneryInternal, so any checks on the length value live
        /// there, not in this wrapper.
        /// </summary>
        double IMAAlleyScenery.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_Length");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).Length;
                }

                throw new COMException("Object is invalid.");
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.set_Length");
                    m_STAInvoker.Call(d, value);
                    return;
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    ((IBaseSceneryInternal)this).Length = value;
                    return;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The name is passed through unchanged in both directions; this layer adds no null or
        /// empty check.
        /// </summary>
        string IMAAlleyScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_Name");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).Name;
                }

                throw new COMException("Object is invalid.");
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.set_Name");
                    m_STAInvoker.Call(d, value);
                    return;
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    ((IBaseSceneryInternal)this).Name = value;
                    return;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Returns the cached reflector post wrapper, cast to its COM interface in the same way as
        /// Bridge.
        /// </summary>
        IMAReflectorPost IMAAlleyScenery.ReflectorPost
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAReflectorPost>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMAReflectorPost>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_ReflectorPost");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return (IMAReflectorPost)ReflectorPost;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Read-only position value taken from IBaseSceneryInternal; there is no setter to marshal.
        /// </summary>
        double IMAAlleyScenery.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_S");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).S;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The enum type is the internal ScenerySideSelectionTypesInternal itself, so values cross
        /// the COM boundary with no mapping in this class.
        /// </summary>
        ScenerySideSelectionTypesInternal IMAAlleyScenery.SideSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_SideSelection");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IPredefinedSceneryInternal)this).SideSelection;
                }

                throw new COMException("Object is invalid.");
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.set_SideSelection");
                    m_STAInvoker.Call(d, value);
                    return;
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    ((IPredefinedSceneryInternal)this).SideSelection = value;
                    return;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Getter and setter both forward to IBaseSceneryInternal.SpeedLimit; this layer adds no
        /// range check.
        /// </summary>
        double IMAAlleyScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_SpeedLimit");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).SpeedLimit;
                }

                throw new COMException("Object is invalid.");
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.set_SpeedLimit");
                    m_STAInvoker.Call(d, value);
                    return;
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    ((IBaseSceneryInternal)this).SpeedLimit = value;
                    return;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Returns the tree line wrapper built in the constructor, cast to its COM interface as for
        /// Bridge.
        /// </summary>
        IMATreeLine IMAAlleyScenery.TreeLine
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<IMATreeLine>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IMATreeLine>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_TreeLine");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return (IMATreeLine)TreeLine;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Read-only; the value comes from IBaseSceneryInternal.
        /// </summary>
        SceneryTypesInternal IMAAlleyScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<SceneryTypesInternal>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<SceneryTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.get_Type");
                    return m_STAInvoker.Call(d);
                }

                using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
                if (IsValid)
                {
                    return ((IBaseSceneryInternal)this).Type;
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The only method in the COM surface. The two-type wrapper carries the string argument
        /// through Call and brings back the bool that IBaseAliasElementInternal.AddAlias returns.
        /// </summary>
        bool IMAAlleyScenery.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // As with the properties, the delegate binds by the explicit method's full name,
                // so this string has to follow any rename of the interface.
                var d = (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAAlleyScenery.AddAlias");
                return m_STAInvoker.Call(d, PropertyName);
            }

            using var flag = new torneTec.Common.Automation.AutomationFlag(enable: true);
            if (IsValid)
            {
                return ((Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }

            throw new COMException("Object is invalid.");
        }

        /// <summary>
        /// Base construction runs before the type check below, so the base constructor has already
        /// run when a non-alley section is rejected.
        /// </summary>
        public AlleySceneryAutomation(EnvironmentSection scenery)
            : base(scenery)
        {
            // Rejecting other section types here lets the casts below assume the alley-specific
            // object.
            if (scenery.Type != EnvironmentSectionTypes.Alley)
            {
                throw new global::System.ArgumentException("Scenery is not of type alley.");
            }

            // The three casts assume an Alley section is wrapped as ESPredefinedAlley; if it were
            // not, they would throw InvalidCastException. Each child is built once here, so every
            // later read returns the same wrapper.
            treeLine = new(((ESPredefinedAlley)EncapsulatedObject).TreeLine);
            reflectorPost = new(((ESPredefinedAlley)EncapsulatedObject).ReflectorPost);
            bridgeItem = new(((ESPredefinedAlley)EncapsulatedObject).Bridge);
        }

        /// <summary>
        /// The children are switched off first, so a tree line, reflector post or bridge wrapper
        /// that a client still holds stops working together with this scenery.
        /// </summary>
        protected override void DisableElement()
        {
            treeLine.IsValid = false;
            reflectorPost.IsValid = false;
            bridgeItem.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// Corresponding tree-line of the alley.
        /// </summary>
        public ITreeLineInternal TreeLine
        {
            // Unlike the COM members, this getter neither marshals through m_STAInvoker nor checks
            // IsValid, and it still returns the disabled wrapper after DisableElement.
            get
            {
                return treeLine;
            }
        }

        /// <summary>
        /// Bridge of the alley.
        /// </summary>
        public IBridgeItemInternal Bridge
        {
            // Same as TreeLine: no marshalling or validity check, and it returns the field set in
            // the constructor.
            get
            {
                return bridgeItem;
            }
        }

        /// <summary>
        /// Reflector post of the alley.
        /// </summary>
        public IReflectorPostInternal ReflectorPost
        {
            // Same as TreeLine: no marshalling or validity check, and it returns the cached
            // reflector post wrapper.
            get
            {
                return reflectorPost;
            }
        }
    }
}
