/*
 * Wraps a traffic light controller for automation by building one V2XSignalGroupsAutomation from
 * it; the controller itself is not kept. The explicit SignalGroups getter re-runs through
 * m_STAInvoker when InvokeRequired is true. Otherwise it holds an AutomationFlag and returns the
 * groups wrapper if valid, or throws a COMException if not. DisableElement marks both this object
 * and the groups wrapper invalid.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAV2XTrafficLightController))]
    [ClassInterface(ClassInterfaceType.None)]
    public class V2XTrafficLightControllerAutomation : ValidElement, IMAV2XTrafficLightController, IV2XTrafficLightControllerInternal
    {
        public V2XTrafficLightControllerAutomation(IV2XTrafficLightController trafficLightController)
        {
            this.signalGroups = new V2XSignalGroupsAutomation(trafficLightController);
        }

        private readonly STAInvoker m_STAInvoker = new();

        IMAV2XSignalGroups IMAV2XTrafficLightController.SignalGroups
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAV2XSignalGroups> mac = new(() => ((IMAV2XTrafficLightController)this).SignalGroups);
                    return m_STAInvoker.Call(mac);
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        // The cast relies on the object in signalGroups also implementing
                        // IMAV2XSignalGroups.
                        return (IMAV2XSignalGroups)((IV2XTrafficLightControllerInternal)this).SignalGroups;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        public IV2XSignalGroupsInternal SignalGroups
        {
            get
            {
                return this.signalGroups;
            }
        }

        protected override void DisableElement()
        {
            // Invalidating the groups wrapper as well means a groups object a caller obtained
            // earlier also reports IsValid false.
            this.IsValid = false;
            ((V2XSignalGroupsAutomation)this.signalGroups).IsValid = false;
        }

        /// <summary>
        /// Only ever assigned a V2XSignalGroupsAutomation, which the cast in DisableElement depends
        /// on.
        /// </summary>
        private IV2XSignalGroupsInternal signalGroups;
    }
}
