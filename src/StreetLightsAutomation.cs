/*
 * Wraps a street lamp element so automation clients can read and change the lamp's distance to the
 * road, the offset of the first lamp, the spacing between lamps and whether the element is
 * enabled. Each IMAStreetLights member re-enters itself through m_STAInvoker.Call when
 * InvokeRequired is true; otherwise it opens an AutomationFlag scope, checks IsValid and forwards
 * to an internal interface, or throws a COMException. The public properties at the end do the
 * actual work on the ESStreetLamp held in encapsulatedObject, and all of them except Enabled
 * reject a value that the lamp did not store as requested.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates street lamps. It inherits AliasElement
    /// </summary> 
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAStreetLights))]
    [ClassInterface(ClassInterfaceType.None)]
    public class StreetLightsAutomation : AliasElement, IMAStreetLights, IStreetLightsInternal
    {
        /// <summary>
        /// Set by the constructor to the same object passed to the base class and cleared by
        /// DisableElement; the public properties below dereference it without a null check, so they
        /// must not be called after disabling.
        /// </summary>
        private ESStreetLamp encapsulatedObject;

        /// <summary>
        /// STAInvoker to handle threading related uses cases.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Distance between road center and the center of the repeating street lamp.
        /// </summary>
        double IMAStreetLights.Distance
        {
            get
            {
                // If InvokeRequired is true, the getter calls itself again through
                // m_STAInvoker.Call and returns that result; only the call that is not redirected
                // reaches the AutomationFlag scope.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = new STAInvoker.STACallWrapper<double>(() => ((IMAStreetLights)this).Distance);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Distance, Interval and Offset are reached through
                        // IConstantRepititionBasedSceneryInternal, whose members this class
                        // provides through the public properties of the same names below.
                        return ((IConstantRepititionBasedSceneryInternal)this).Distance;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper receives the value as its argument, and the early return
                    // keeps the setter from also assigning it on the current path.
                    STAInvoker.STACallWrapperVoid<double> del = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAStreetLights)this).Distance = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // A range failure from the public setter propagates as
                    // ArgumentOutOfRangeException, not as COMException.
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Distance = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns true if the street lights are enabled and false if not. ModelDesk ignores disabled elements.
        /// </summary>
        bool IMAStreetLights.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> del = new STAInvoker.STACallWrapper<bool>(() => ((IMAStreetLights)this).Enabled);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Enabled goes through IEnabledBasedSceneryInternal instead of the
                        // repetition interface used by the numeric properties.
                        return ((IEnabledBasedSceneryInternal)this).Enabled;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> del = new STAInvoker.STACallWrapperVoid<bool>(v => ((IMAStreetLights)this).Enabled = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IEnabledBasedSceneryInternal)this).Enabled = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Interval between street lamps.
        /// </summary>
        double IMAStreetLights.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = new STAInvoker.STACallWrapper<double>(() => ((IMAStreetLights)this).Interval);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Interval;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> del = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAStreetLights)this).Interval = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Interval = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Initial offset for first street lamp of the repetition.
        /// </summary>
        double IMAStreetLights.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = new STAInvoker.STACallWrapper<double>(() => ((IMAStreetLights)this).Offset);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Offset;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> del = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAStreetLights)this).Offset = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Offset = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Try to makes the passed property observable.
        /// </summary>
        /// <param name="PropertyName">Property name which should be observed.</param>
        /// <returns>An indicator if the registering process is successfull (<c>True</c>) or not (<c>False</c>).</returns>
        bool IMAStreetLights.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group is wrapped so PropertyName passes through m_STAInvoker.Call
                // unchanged.
                STAInvoker.STACallWrapper<bool, string> del = new STAInvoker.STACallWrapper<bool, string>(((IMAStreetLights)this).AddAlias);
                return m_STAInvoker.Call(del, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Registration itself belongs to the IBaseAliasElementInternal implementation,
                    // and its result is returned unchanged.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Ctor; The constructor of the StreetLightsAutomation class assigns the connected ScenarioManagement object
        /// </summary>
        /// <param name="streetLamp">encapsulated street lamp object</param>
        public StreetLightsAutomation(ESStreetLamp streetLamp)
            : base(streetLamp)
        {
            // The base constructor has already received streetLamp before this check, so a null
            // argument reaches AliasElement first and is rejected here only afterward.
            if (streetLamp == null)
            {
                throw new ArgumentNullException(nameof(streetLamp));
            }

            // Kept as the concrete ESStreetLamp type so the properties below can use its
            // lamp-specific members directly.
            encapsulatedObject = streetLamp;
        }

        /// <summary>
        /// Overriden so the inner components can be set to null.
        /// </summary>
        protected override void DisableElement()
        {
            // The reference is cleared before the base class disables the element.
            this.encapsulatedObject = null;
            base.DisableElement();
        }

        /// <summary>
        /// Distance between road center and the center of the repeating street lantern.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            // The DataPropertyName value matches the lamp property read here, DistanceToRoad, not
            // the wrapper's own name Distance.
            get { return this.encapsulatedObject.DistanceToRoad; }
            set
            {
                // The value is written first and then read back; if the lamp stored a value that
                // differs from the request by more than MinimalDoubleValue, the setter throws.
                // Example: requesting 3.5 and reading back 3.0 gives 0.5 above the tolerance, so
                // it throws, and the lamp keeps 3.0 because nothing restores the earlier distance.
                this.encapsulatedObject.DistanceToRoad = value;
                if(Math.Abs(this.encapsulatedObject.DistanceToRoad - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }

        /// <summary>
        /// Initial offset for first street lantern of the repetition.
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get { return this.encapsulatedObject.InitialOffset; }
            set
            {
                // This is the same write-then-compare check as Distance, applied to the lamp's
                // InitialOffset, the name that also appears in the DataPropertyName attribute.
                this.encapsulatedObject.InitialOffset = value;
                if (Math.Abs(this.encapsulatedObject.InitialOffset - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }

        /// <summary>
        /// Interval between street lanterns.
        /// </summary>
        [DataPropertyName("Interval")]
        public double Interval
        {
            get { return this.encapsulatedObject.Interval; }
            set
            {
                // This is the same check for Interval; a rejected value remains in the lamp as
                // whatever the lamp actually stored.
                this.encapsulatedObject.Interval = value;
                if(Math.Abs(this.encapsulatedObject.Interval - value) > ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }

        /// <summary>
        /// Returns true if the street lights are enabled and false if not. ModelDesk ignores disabled elements.
        /// </summary>
        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get { return this.encapsulatedObject.Enabled; }
            // Unlike the numeric setters, Enabled is assigned without being read back, so no
            // ArgumentOutOfRangeException comes from here.
            set { this.encapsulatedObject.Enabled = value; }
        }

    }
}
