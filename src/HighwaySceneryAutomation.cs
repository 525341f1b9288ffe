/*
 * Wraps a highway environment section as a COM-visible automation object, exposing its embankment
 * width, length, name, speed limit, side selection and four sub-items through the explicit
 * IMAHighwayScenery members. Each explicit member follows the same path: if m_STAInvoker reports
 * InvokeRequired, the call is wrapped in a delegate that re-enters the same member and is passed
 * to m_STAInvoker.Call. Otherwise the member opens an AutomationFlag scope, checks IsValid, and
 * forwards to one of the internal interfaces, throwing a COMException when the object is invalid.
 * The reflector post, bridge, noise barrier and guard rail wrappers are created once in the
 * constructor and shared by the public properties and the COM getters, and DisableElement
 * invalidates them together with this object.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// The automation class encapsulating a highway scenery object. This class provides easy access on a scenery in a road segment. 
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAHighwayScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class HighwaySceneryAutomation : PredefinedSceneryBase, IMAHighwayScenery, IHighwaySceneryInternal, IBridgeItemBasedSceneryInternal, IReflectorPostBasedSceneryInternal
    {

        /// <summary>
        /// Decides on each call whether an explicit member must be routed through Call instead of
        /// running directly; one instance is created per scenery object and used by every explicit
        /// member.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Wrapper around the highway section's reflector post, built in the constructor and
        /// returned by ReflectorPost and, cast to IMAReflectorPost, by the COM getter.
        /// </summary>
        ReflectorPostAutomation reflectorPost;

        /// <summary>
        /// Wrapper around the section's bridge; every read of either Bridge property hands out this
        /// same instance, so invalidating it in DisableElement affects every reference a client
        /// already holds.
        /// </summary>
        BridgeItemAutomation bridgeItem;

        /// <summary>
        /// Noise barrier wrapper, created once from the section in the constructor and invalidated
        /// by DisableElement.
        /// </summary>
        NoiseBarrierAutomation noiseBarrier;

        /// <summary>
        /// Guard rail wrapper, created once from the section in the constructor and invalidated by
        /// DisableElement.
        /// </summary>
        GuardRailAutomation guardRail;

        #region IMAHighwayScenery Members

        /// <summary>
        /// Returns the bridgeItem wrapper as IMABridgeItem after the thread and validity checks; it
        /// is the same object that the public Bridge property returns.
        /// </summary>
        IMABridgeItem IMAHighwayScenery.Bridge
        {
            get
            {
                // When this is true, nothing else in this getter runs on this pass; the work is
                // repeated inside m_STAInvoker.Call through the delegate.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda calls this same explicit getter again, so InvokeRequired at the
                    // time of the re-entered call decides which branch that call takes. Only the
                    // else branch reads data.
                    STAInvoker.STACallWrapper<IMABridgeItem> function = new STAInvoker.STACallWrapper<IMABridgeItem>(() => ((IMAHighwayScenery)this).Bridge);
                    return m_STAInvoker.Call<IMABridgeItem>(function);
                }
                else
                {
                    // The using block disposes the flag on every exit from the scope, both on the
                    // return and when the COMException below is thrown.
                    using (new AutomationFlag(true))
                    {
                        // IsValid is checked on every call rather than cached, so a scenery
                        // disabled between two calls fails on the second one.
                        if (IsValid)
                        {
                            // Goes through the internal Bridge property, which returns the
                            // bridgeItem field, and converts that wrapper to the public COM
                            // interface type.
                            return (IMABridgeItem)((IBridgeItemBasedSceneryInternal)this).Bridge;
                        }
                        else
                        {
                            // The same message is used by every explicit member of this class, so
                            // a COM client cannot tell from the text which property failed.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Embankment width is read and written through IPredefinedSceneryInternal. No range check
        /// is made here, so any double, including zero, negative or NaN, reaches that
        /// implementation.
        /// </summary>
        double IMAHighwayScenery.EmbankmentWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> function = new STAInvoker.STACallWrapper<double>(() => ((IMAHighwayScenery)this).EmbankmentWidth);
                    return m_STAInvoker.Call<double>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IPredefinedSceneryInternal)this).EmbankmentWidth;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper, so Call receives the delegate and the value
                    // separately. For example, setting 2.5 while InvokeRequired is true passes 2.5
                    // into v, which re-enters this setter with value 2.5.
                    STAInvoker.STACallWrapperVoid<double> function = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAHighwayScenery)this).EmbankmentWidth = v);
                    m_STAInvoker.Call<double>(function, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IPredefinedSceneryInternal)this).EmbankmentWidth = value;
                        }
                        else
                        {
                            // The setter throws rather than ignoring the value, so a write to an
                            // invalid scenery surfaces as an error on the caller's side.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the guardRail field, obtained through IHighwaySceneryInternal.GuardRail and cast
        /// to IMAGuardRail; it is the same instance the public GuardRail property returns.
        /// </summary>
        IMAGuardRail IMAHighwayScenery.GuardRail
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAGuardRail> function = new STAInvoker.STACallWrapper<IMAGuardRail>(() => ((IMAHighwayScenery)this).GuardRail);
                    return m_STAInvoker.Call<IMAGuardRail>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAGuardRail)((IHighwaySceneryInternal)this).GuardRail;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only position value taken from IBaseSceneryInternal.Index; this interface has no
        /// setter for it.
        /// </summary>
        int IMAHighwayScenery.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> function = new STAInvoker.STACallWrapper<int>(() => ((IMAHighwayScenery)this).Index);
                    return m_STAInvoker.Call<int>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).Index;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Length is read and written through IBaseSceneryInternal without any check here, so zero
        /// or negative lengths are left for that implementation to handle.
        /// </summary>
        double IMAHighwayScenery.Length 
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> function = new STAInvoker.STACallWrapper<double>(() => ((IMAHighwayScenery)this).Length);
                    return m_STAInvoker.Call<double>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).Length;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> function = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAHighwayScenery)this).Length = v);
                    m_STAInvoker.Call<double>(function, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IBaseSceneryInternal)this).Length = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The name is forwarded unchanged in both directions; a null string from a client is
        /// passed on as it is.
        /// </summary>
        string IMAHighwayScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> function = new STAInvoker.STACallWrapper<string>(() => ((IMAHighwayScenery)this).Name);
                    return m_STAInvoker.Call<string>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).Name;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same re-entry pattern as the numeric setters, with the string carried as the
                    // separate value argument of Call.
                    STAInvoker.STACallWrapperVoid<string> function = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAHighwayScenery)this).Name = v);
                    m_STAInvoker.Call<string>(function, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IBaseSceneryInternal)this).Name = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the noiseBarrier field, obtained through IHighwaySceneryInternal and cast to the
        /// COM interface, after the usual checks.
        /// </summary>
        IMANoiseBarrier IMAHighwayScenery.NoiseBarrier
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMANoiseBarrier> function = new STAInvoker.STACallWrapper<IMANoiseBarrier>(() => ((IMAHighwayScenery)this).NoiseBarrier);
                    return m_STAInvoker.Call<IMANoiseBarrier>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMANoiseBarrier)((IHighwaySceneryInternal)this).NoiseBarrier;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the reflectorPost field, obtained through IReflectorPostBasedSceneryInternal and
        /// cast to IMAReflectorPost.
        /// </summary>
        IMAReflectorPost IMAHighwayScenery.ReflectorPost
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReflectorPost> function = new STAInvoker.STACallWrapper<IMAReflectorPost>(() => ((IMAHighwayScenery)this).ReflectorPost);
                    return m_STAInvoker.Call<IMAReflectorPost>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAReflectorPost)((IReflectorPostBasedSceneryInternal)this).ReflectorPost;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only S value taken from IBaseSceneryInternal; there is no setter here, unlike
        /// Length.
        /// </summary>
        double IMAHighwayScenery.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> function = new STAInvoker.STACallWrapper<double>(() => ((IMAHighwayScenery)this).S);
                    return m_STAInvoker.Call<double>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).S;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the internal side-selection enum directly. A C# enum accepts any value of its
        /// underlying type, so an undefined value written by a client is forwarded unchecked.
        /// </summary>
        ScenerySideSelectionTypesInternal IMAHighwayScenery.SideSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal> function = new STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal>(() => ((IMAHighwayScenery)this).SideSelection);
                    return m_STAInvoker.Call<ScenerySideSelectionTypesInternal>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IPredefinedSceneryInternal)this).SideSelection;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal> function = new STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal>(v => ((IMAHighwayScenery)this).SideSelection = v);
                    m_STAInvoker.Call<ScenerySideSelectionTypesInternal>(function, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IPredefinedSceneryInternal)this).SideSelection = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Speed limit is read and written through IBaseSceneryInternal; no unit conversion or
        /// range check happens in this class.
        /// </summary>
        double IMAHighwayScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> function = new STAInvoker.STACallWrapper<double>(() => ((IMAHighwayScenery)this).SpeedLimit);
                    return m_STAInvoker.Call<double>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).SpeedLimit;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> function = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAHighwayScenery)this).SpeedLimit = v);
                    m_STAInvoker.Call<double>(function, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IBaseSceneryInternal)this).SpeedLimit = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only SceneryTypesInternal value from IBaseSceneryInternal. This is a separate enum
        /// from the EnvironmentSectionTypes value checked in the constructor.
        /// </summary>
        SceneryTypesInternal IMAHighwayScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SceneryTypesInternal> function = new STAInvoker.STACallWrapper<SceneryTypesInternal>(() => ((IMAHighwayScenery)this).Type);
                    return m_STAInvoker.Call<SceneryTypesInternal>(function);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IBaseSceneryInternal)this).Type;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the alias request to IBaseAliasElementInternal and returns its bool unchanged;
        /// PropertyName is not checked here, so null or unknown names reach that implementation.
        /// </summary>
        bool IMAHighwayScenery.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Uses the method group instead of a lambda, but it still re-enters this same
                // explicit method with PropertyName as the argument.
                STAInvoker.STACallWrapper<bool, string> function = new STAInvoker.STACallWrapper<bool, string>(((IMAHighwayScenery)this).AddAlias);
                return m_STAInvoker.Call<bool, string>(function, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The base constructor runs before the type check below. For a non-highway section it has
        /// therefore already run when the ArgumentException is thrown.
        /// </summary>
        public HighwaySceneryAutomation(EnvironmentSection scenery) : base(scenery)
        {
            // Only highway sections are accepted; the casts of EncapsulatedObject to
            // ESPredefinedHighway below depend on this check having passed.
            if (scenery.Type != EnvironmentSectionTypes.Highway)
            {
                throw new ArgumentException("Scenery is not of type highway.");
            }
            // Each sub-wrapper is built from the matching item of the encapsulated highway
            // section. These fields are assigned only here, so every later read returns the
            // instances created now.
            this.reflectorPost = new ReflectorPostAutomation(((ESPredefinedHighway)EncapsulatedObject).ReflectorPost);
            this.bridgeItem = new BridgeItemAutomation(((ESPredefinedHighway)EncapsulatedObject).Bridge);
            this.noiseBarrier = new NoiseBarrierAutomation(((ESPredefinedHighway)EncapsulatedObject).NoiseBarrier);
            this.guardRail = new GuardRailAutomation(((ESPredefinedHighway)EncapsulatedObject).GuardRail);
        }

        /// <summary>
        /// Invalidates the four sub-wrappers before the base disabling runs. Without these lines,
        /// wrappers already handed out through Bridge, ReflectorPost, NoiseBarrier or GuardRail
        /// would keep their own IsValid true after this scenery is disabled.
        /// </summary>
        protected override void DisableElement()
        {
            this.reflectorPost.IsValid = false;
            this.bridgeItem.IsValid = false;
            this.noiseBarrier.IsValid = false;
            this.guardRail.IsValid = false;
            base.DisableElement();
        }

        #region IBridgeItemBasedSceneryInternal Members

        /// <summary>
        /// Returns the bridgeItem field directly, without the invoker routing, AutomationFlag scope
        /// or IsValid check used by the COM getter; it still returns the wrapper after
        /// DisableElement.
        /// </summary>
        public IBridgeItemInternal Bridge
        {
            get
            {
                return bridgeItem;
            }
        }

        #endregion
        #region IReflectorPostBasedSceneryInternal Members

        /// <summary>
        /// Direct access to the reflectorPost field, with no thread or validity check; the explicit
        /// COM getter goes through this property.
        /// </summary>
        public IReflectorPostInternal ReflectorPost
        {
            get
            {
                return reflectorPost;
            }
        }

        #endregion
        #region IHighwaySceneryInternal Members

        /// <summary>
        /// Direct access to the noiseBarrier field; the IMAHighwayScenery.NoiseBarrier getter reads
        /// this property and casts the result.
        /// </summary>
        public INoiseBarrierInternal NoiseBarrier
        {
            get
            {
                return noiseBarrier;
            }
        }

        /// <summary>
        /// Direct access to the guardRail field, returning the same instance on every call,
        /// including after the scenery has been disabled.
        /// </summary>
        public IGuardRailInternal GuardRail
        {
            get
            {
                return guardRail;
            }
        }

        #endregion
    }
}
