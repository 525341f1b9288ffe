/*
 * Wraps a predefined town settlement scenery for COM clients and exposes its curbstone, sidewalk
 * and building line as child automation objects. The constructor rejects non-town sections and
 * creates the three children once, so every later access returns the same wrapper instances.
 * DisableElement invalidates the children before the scenery itself. Each explicit
 * IMACityMetroScenery getter marshals onto the STA invoker when required. Otherwise it rejects an
 * invalid object under an automation flag and casts the internal child to its COM interface.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Implements an automation class for the city metro scenery.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMACityMetroScenery))]
    [ComVisible(true)]
    public class CityMetroSceneryAutomation : BuildingTypeBase, IMACityMetroScenery, ICityMetroSceneryInternal
    {
        /// <summary>
        /// The three child wrappers are built once in the constructor and are returned by both the
        /// internal and the COM properties; DisableElement invalidates all three.
        /// </summary>
        private CurbstoneAutomation curbstone;
        private SidewalkAutomation sidewalk;
        private BuildingsAutomation buildings;

        /// <summary>
        /// Sets up the C# structures needed for the COM operation.
        /// </summary>
        /// <param name="scenery">A city metro scenery instance.</param>
        public CityMetroSceneryAutomation(ESPredefinedSettlement scenery)
            : base(scenery)
        {
            // The cast to EnvironmentSection reads the section type, and anything other than Town
            // is rejected before any child wrapper is created.
            if (((EnvironmentSection) scenery).Type != EnvironmentSectionTypes.Town)
            {
                throw new ArgumentException("Scenery is not of type city.");
            }

            // Each child wraps the matching part read through the ESPredefined view of the
            // encapsulated scenery; the building line is exposed under the name Buildings.
            curbstone = new CurbstoneAutomation(((ESPredefined) EncapsulatedObject).Curbstone);
            sidewalk = new SidewalkAutomation(((ESPredefined) EncapsulatedObject).SideWalk);
            buildings = new BuildingsAutomation(((ESPredefined) EncapsulatedObject).BuildingLine);
        }

        /// <summary>
        /// Disables the element.
        /// </summary>
        protected override void DisableElement()
        {
            // Children are invalidated before the base disables the scenery, so wrappers
            // previously handed to clients are marked invalid along with it.
            curbstone.IsValid = false;
            sidewalk.IsValid = false;
            buildings.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// Get an instance of the curbstone automation class.
        /// </summary>
        public ICurbstoneInternal Curbstone => curbstone;

        /// <summary>
        /// Get an instance of the sidewalk automation class.
        /// </summary>
        public ISidewalkInternal Sidewalk => sidewalk;

        /// <summary>
        /// Get an instance of the buildings automation class.
        /// </summary>
        public IBuildingsInternal Buildings => buildings;

        /// <summary>
        /// Per-instance invoker consulted by every explicit IMACityMetroScenery getter to decide
        /// whether to marshal the call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        IMABuildings IMACityMetroScenery.Buildings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMABuildings> method = () => ((IMACityMetroScenery) this).Buildings;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // The internal accessor returns the BuildingsAutomation field cast to its COM
                    // interface; an object not implementing IMABuildings would make this explicit
                    // cast throw InvalidCastException.
                    return (IMABuildings) ((ICityMetroSceneryInternal) this).Buildings;
                }
            }
        }

        IMACurbstone IMACityMetroScenery.Curbstone
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMACurbstone> method = () => ((IMACityMetroScenery) this).Curbstone;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return (IMACurbstone) ((ICityMetroSceneryInternal) this).Curbstone;
                }
            }
        }

        IMASidewalk IMACityMetroScenery.Sidewalk
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASidewalk> method = () => ((IMACityMetroScenery) this).Sidewalk;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return (IMASidewalk) ((ICityMetroSceneryInternal) this).Sidewalk;
                }
            }
        }

        BuildingTypesInternal IMACityMetroScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<BuildingTypesInternal> method = () => ((IMACityMetroScenery) this).Type;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // No Type member is declared in this class itself; the value comes from
                    // whatever implements ICityMetroSceneryInternal.Type for it and is returned as
                    // BuildingTypesInternal.
                    return ((ICityMetroSceneryInternal) this).Type;
                }
            }
        }
    }
}
