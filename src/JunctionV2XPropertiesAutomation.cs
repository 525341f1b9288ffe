/*
 * Exposes a junction's V2X settings to COM automation. These are whether V2X is enabled, the lane
 * width, and a wrapper around the junction's traffic light controller, plus alias registration
 * inherited from AliasElement. The public setters write to the junction and then read the value
 * back, throwing ArgumentOutOfRangeException if the junction did not keep it. The explicit
 * IMAJunctionV2XProperties members marshal each call through an STAInvoker, check validity inside
 * an AutomationFlag scope and forward to the public members. DisableElement releases the junction,
 * invalidates the controller wrapper and then runs the base disabling.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionV2XProperties))]
    public class JunctionV2XPropertiesAutomation : AliasElement, IMAJunctionV2XProperties, IJunctionV2XPropertiesInternal
    {
        /// <summary>
        /// The wrapped junction, non-null from construction until DisableElement clears it.
        /// </summary>
        private Junction encapsulatedObject = null;
        /// <summary>
        /// Created once in the constructor, so every read of TrafficLightController returns the
        /// same wrapper object.
        /// </summary>
        private IV2XTrafficLightControllerInternal trafficLightController = null;
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// base(junction) runs before the null check below, so the base initializer receives the
        /// argument first.
        /// </summary>
        public JunctionV2XPropertiesAutomation(Junction junction)
            : base(junction)
        {
            if (null == junction)
            {
                throw new ArgumentNullException("junction");
            }
            encapsulatedObject = junction;
            trafficLightController = new V2XTrafficLightControllerAutomation(junction.TrafficLightController);
        }

        /// <summary>
        /// The controller wrapper is invalidated along with this object. The cast assumes the field
        /// still holds the V2XTrafficLightControllerAutomation created by the constructor.
        /// </summary>
        protected override void DisableElement()
        {
            encapsulatedObject = null;
            ((V2XTrafficLightControllerAutomation)trafficLightController).IsValid = false;

            base.DisableElement();
        }

        /// <summary>
        /// The setter rejects values the junction does not keep. After writing, the stored value is
        /// read back, and a mismatch throws ArgumentOutOfRangeException, leaving whatever the
        /// junction stored in place.
        /// </summary>
        [DataPropertyName("V2XEnabled")]
        public bool Enabled
        {
            get
            {
                return encapsulatedObject.V2XEnabled;
            }
            set
            {
                encapsulatedObject.V2XEnabled = value;

                if (value != encapsulatedObject.V2XEnabled)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The read-back is compared with a tolerance instead of exact equality. For example,
        /// setting 3.5 when the junction keeps 3.0 gives a difference of 0.5, which throws if
        /// MinimalDoubleValue is smaller, while the stored 3.0 stays.
        /// </summary>
        [DataPropertyName("LaneWidth")]
        public double LaneWidth
        {
            get
            {
                return encapsulatedObject.LaneWidth;
            }
            set
            {
                encapsulatedObject.LaneWidth = value;

                if (Math.Abs(value - encapsulatedObject.LaneWidth) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Hands out the internal interface; the COM member below casts this same object to
        /// IMAV2XTrafficLightController.
        /// </summary>
        public IV2XTrafficLightControllerInternal TrafficLightController
        {
            get
            {
                return trafficLightController;
            }
        }

        #region IMAJunctionV2XProperties

        /// <summary>
        /// Calls that need marshalling re-enter this property through m_STAInvoker, the setter
        /// passing its value along. Without marshalling, the validity check and the forward run
        /// inside an AutomationFlag scope.
        /// </summary>
        bool IMAJunctionV2XProperties.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<bool>(() => ((IMAJunctionV2XProperties)this).Enabled);
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            return ((IJunctionV2XPropertiesInternal)this).Enabled;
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
                    var d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IMAJunctionV2XProperties)this).Enabled = v);
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            ((IJunctionV2XPropertiesInternal)this).Enabled = value;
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
        /// Uses the same marshalling pattern as Enabled. On the direct path the public setter's
        /// tolerance check still applies, so a rejected width reaches the caller as
        /// ArgumentOutOfRangeException.
        /// </summary>
        double IMAJunctionV2XProperties.LaneWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionV2XProperties)this).LaneWidth);
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            return ((IJunctionV2XPropertiesInternal)this).LaneWidth;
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
                    var d = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAJunctionV2XProperties)this).LaneWidth = v);
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            ((IJunctionV2XPropertiesInternal)this).LaneWidth = value;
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
        /// The cast to IMAV2XTrafficLightController succeeds only if the stored wrapper implements
        /// that interface.
        /// </summary>
        IMAV2XTrafficLightController IMAJunctionV2XProperties.TrafficLightController
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<IMAV2XTrafficLightController>(() => ((IMAJunctionV2XProperties)this).TrafficLightController);
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            return (IMAV2XTrafficLightController)((IJunctionV2XPropertiesInternal)this).TrafficLightController;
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
        /// Forwards PropertyName unchanged through IBaseAliasElementInternal and returns its
        /// result; an invalid object throws COMException instead.
        /// </summary>
        bool IMAJunctionV2XProperties.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<bool, string>(((IMAJunctionV2XProperties)this).AddAlias);
                return m_STAInvoker.Call(d, PropertyName);
            }
            else
            {
                using (var automationFlag = new AutomationFlag())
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
    }
}
