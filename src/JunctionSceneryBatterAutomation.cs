/*
 * Exposes an environment section of batter type to COM clients, adding a read-write Margin and
 * alias support to the shared junction scenery behaviour. The public Margin reads and writes the
 * value on the wrapped section cast to IESBatter. Each COM-facing member, for Margin, Type and
 * AddAlias, first forwards the call through the STAInvoker when required. Then, inside an
 * AutomationFlag scope, it delegates to the internal interfaces if the object is valid and throws
 * a COMException otherwise.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates an object in order to allow the user to perform actions on
    /// it as if the object is not encapsulated. All properties and methods will
    /// call the respective ones from the encapsulated object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionSceneryBatter))]
    [ComVisible(true)]
    public class JunctionSceneryBatterAutomation : JunctionSceneryBase, IMAJunctionSceneryBatter, IJunctionSceneryBatterInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Each instance has its own invoker, which all COM-facing members of this class consult
        /// first.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        public JunctionSceneryBatterAutomation(IEnvironmentSection scenery) : base(scenery)
        {
            // JunctionSceneryAutomation creates this wrapper for Cutting connection points, so the
            // section it passes must already be of type Batter or construction fails here.
            if (scenery.Type != EnvironmentSectionTypes.Batter)
            {
                throw new System.ArgumentException("Scenery is not of type batter.");
            }
        }

        /// <inheritdoc/>
        [DataPropertyName("Margin")]
        public double Margin
        {
            // The cast relies on the constructor check: EncapsulatedObject, supplied by the base
            // class, was verified to be a batter section, which the cast expects to implement
            // IESBatter.
            get { return ((IESBatter)EncapsulatedObject).Margin; }
            // The value is written to the section as given, without checks in this class.
            set { ((IESBatter)EncapsulatedObject).Margin = value; }
        }

        #region IMAJunctionSceneryBatter members
        /// <inheritdoc/>
        double IMAJunctionSceneryBatter.Margin
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same explicit getter, so the call repeats the same
                    // checks when the invoker runs it.
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionSceneryBatter)this).Margin));
                }

                // The flag is disposed when the block exits, including when the COMException below
                // is thrown.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IJunctionSceneryBatterInternal)this).Margin;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter uses the void wrapper variant and passes value as its argument;
                    // because nothing comes back, the explicit return follows the call.
                    m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(argument => ((IMAJunctionSceneryBatter)this).Margin = argument), value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IJunctionSceneryBatterInternal)this).Margin = value;
                        return;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <inheritdoc/>
        JunctionSceneryTypes IMAJunctionSceneryBatter.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<JunctionSceneryTypes>(new STAInvoker.STACallWrapper<JunctionSceneryTypes>(() => ((IMAJunctionSceneryBatter)this).Type));
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IJunctionSceneryBatterInternal)this).Type;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <inheritdoc/>
        bool IMAJunctionSceneryBatter.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(name => ((IMAJunctionSceneryBatter)this).AddAlias(name)), PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // Alias handling is delegated to this class's IBaseAliasElementInternal
                    // implementation, with the property name passed on unchanged.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        #endregion
    }
}
