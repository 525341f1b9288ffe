/*
 * Exposes an environment section of adapt type to COM clients as the scenery of a junction
 * connection point. The constructor accepts only sections whose Type is Adapt. The single
 * COM-facing Type getter forwards the call through the STAInvoker when that is required, then
 * answers from the internal interface while the object is still valid and throws a COMException
 * otherwise.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates an object in order to allow the user to perform actions on
    /// it as if the object is not encapsulated. All properties and methods will
    /// call the respective ones from the encapsulated object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionSceneryAdapt))]
    [ComVisible(true)]
    public class JunctionSceneryAdaptAutomation : JunctionSceneryBase, IMAJunctionSceneryAdapt, IJunctionSceneryAdaptInternal
    {
        /// <summary>
        /// Each wrapper owns its own invoker, which every COM-facing member asks whether the call
        /// must be forwarded before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        public JunctionSceneryAdaptAutomation(IEnvironmentSection scenery) : base(scenery)
        {
            // A section of any other type, for example a batter section, fails here, so an
            // instance of this class always wraps an adapt section.
            if (scenery.Type != EnvironmentSectionTypes.Adapt)
            {
                throw new System.ArgumentException("Scenery is not of type adapt.");
            }
        }

        #region IMAJunctionSceneryAdapt members
        /// <inheritdoc/>
        JunctionSceneryTypes IMAJunctionSceneryAdapt.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<JunctionSceneryTypes>(new STAInvoker.STACallWrapper<JunctionSceneryTypes>(() => ((IMAJunctionSceneryAdapt)this).Type));
                }

                // The flag is disposed when the block exits, including when the COMException below
                // is thrown.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IJunctionSceneryAdaptInternal)this).Type;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion
    }
}
