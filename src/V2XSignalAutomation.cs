/*
 * Exposes one V2X traffic-light signal to COM automation by wrapping an IV2XSignal and forwarding
 * its duration and phase. Each COM member first asks STAInvoker whether the call must be
 * marshalled onto the STA thread and, if so, replays the same member there. On the right thread it
 * opens an AutomationFlag scope, refuses the call once the wrapper is invalid, and delegates
 * through the internal interface view. The public Duration and Phase members talk to the wrapped
 * signal directly and report a value the signal did not keep as ArgumentOutOfRangeException.
 * DisableElement drops the wrapped signal before the base disabling runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using TrafficLightPhaseType = torneTec.ModelDesk.RoadGenerator.Automation.Internal.TrafficLightPhaseType;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAV2XSignal))]
    [ClassInterface(ClassInterfaceType.None)]
    public class V2XSignalAutomation : AliasElement, IMAV2XSignal, IV2XSignalInternal, IBaseAliasElementInternal
    {
        #region attributes

        /// <summary>
        /// The signal that every property reads and writes; set by the constructor, replaceable
        /// through EncapsulatedObject, and cleared by DisableElement.
        /// </summary>
        private IV2XSignal encapsulatedObject;
        /// <summary>
        /// Per-instance helper that tells whether a COM call arrived off the STA thread and replays
        /// it there when it did.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region construnctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element">Element to encapsulate.</param>
        public V2XSignalAutomation(IV2XSignal element)
            : base(element)
        {
            // Rejects a missing signal, so a wrapper never exists without something to forward its
            // properties to.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            //create neccessary properties    
            encapsulatedObject = element;
        }

        #endregion
        #region Overrides
        /// <summary>
        /// Disables the signal element.
        /// </summary>
        protected override void DisableElement()
        {
            // Clearing the reference before the base disabling means the wrapped signal is no
            // longer reachable through this wrapper once it is disabled.
            encapsulatedObject = null;

            base.DisableElement();
        }
        #endregion
        #region interface implementation
        /// <summary>
        /// Gets or sets the underlying V2X signal.
        /// </summary>
        public IV2XSignal EncapsulatedObject
        {
            get
            {
                return encapsulatedObject;
            }
            set
            {
                if (!ReferenceEquals(encapsulatedObject, value))
                {
                    encapsulatedObject = value;
                }
            }
        }

        /// <summary>
        /// Duration of the phase.
        /// 
        /// [s]
        /// </summary>
        [DataPropertyName]
        public double Duration
        {
            get
            {
                return encapsulatedObject.Duration;
            }
            set
            {
                // The value is written first and then read back, because the wrapped signal
                // decides what it stores. If the stored value differs from the requested one by at
                // least the MinimalDoubleValue tolerance, the request is reported as out of range.
                // For example, if the signal still holds 5.0 after 7.5 was written, the difference
                // of 2.5 raises the exception.
                encapsulatedObject.Duration = value;
                if (Math.Abs(encapsulatedObject.Duration - value) >= DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Phase of the traffic light
        /// </summary>
        [DataPropertyName]
        public TrafficLightPhaseType Phase
        {
            get
            {
                // The two TrafficLightPhaseType enums are mapped by numeric value; a stored phase
                // whose number has no member in the automation enum raises
                // ArgumentOutOfRangeException instead of being returned as an undefined value.
                int value = (int)encapsulatedObject.Phase;
                if (Enum.IsDefined(typeof(TrafficLightPhaseType), value))
                {
                    return (TrafficLightPhaseType)value;
                }
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                // The setter maps by number in the other direction, casting the automation value
                // straight to the data-layer enum.
                encapsulatedObject.Phase = (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.TrafficLightPhaseType)value;
            }
        }
        /// <summary>
        /// Adds an alias to the property with the name PropertyName.
        /// </summary>
        /// <param name="PropertyName"> Valid Property Name.</param>
        /// <returns>Returns true if adding alias was successful.</returns>
        bool IMAV2XSignal.AddAlias(string PropertyName)
        {
            // When the call arrives off the STA thread, the same interface member is replayed on
            // it through STAInvoker and its result returned; the code below then runs only on the
            // right thread.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> callWrapper = ((IMAV2XSignal)this).AddAlias;
                return m_STAInvoker.Call(callWrapper, PropertyName);
            }
            // Every COM member does its work inside an AutomationFlag scope, which the using block
            // disposes when the block ends, also when the call throws.
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    // A disabled wrapper answers every COM call with a COMException instead of
                    // touching the cleared signal.
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Duration of the phase.
        /// 
        /// [s]
        /// </summary>
        double IMAV2XSignal.Duration
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same COM getter, so the replayed call passes the
                    // thread check and the validity check again on the STA thread.
                    STAInvoker.STACallWrapper<double> callWrapper = () => ((IMAV2XSignal)this).Duration;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalInternal)this).Duration;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // A setter has no result, so the void wrapper is used and the method returns
                    // right after the marshalled call instead of running the body a second time.
                    STAInvoker.STACallWrapperVoid<double> callWrapper = newValue => ((IMAV2XSignal)this).Duration = newValue;

                    m_STAInvoker.Call(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IV2XSignalInternal)this).Duration = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        /// <summary>
        /// Phase of the traffic light
        /// </summary>
        TrafficLightPhaseType IMAV2XSignal.Phase
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<TrafficLightPhaseType> callWrapper = () => ((IMAV2XSignal)this).Phase;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalInternal)this).Phase;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<TrafficLightPhaseType> callWrapper = newValue => ((IMAV2XSignal)this).Phase = newValue;

                    m_STAInvoker.Call(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IV2XSignalInternal)this).Phase = value;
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
