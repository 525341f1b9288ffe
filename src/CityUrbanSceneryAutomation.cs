/*
 * Wraps an urban settlement as a COM-visible automation object that adds buildings, curbstone,
 * sidewalk and building type on top of what CityMetroSceneryAutomation provides. The constructor
 * only forwards the settlement to that base, so any check on the settlement type is made there.
 * Each COM getter hands the call to this class's own STAInvoker when it reports InvokeRequired.
 * Inside an AutomationFlag scope, it then either returns the value from the
 * ICityUrbanSceneryInternal implementation or throws a COMException once the object has been
 * invalidated.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMACityUrbanScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CityUrbanSceneryAutomation : CityMetroSceneryAutomation, IMACityUrbanScenery, ICityUrbanSceneryInternal
    {
        #region construction

        /// <summary>
        /// Constructs a new urban city scenery.
        /// </summary>
        public CityUrbanSceneryAutomation(ESPredefinedSettlement scenery)
            : base(scenery)
        {
        }

        #endregion
        #region IMACityUrbanScenery Implementation

        /// <summary>
        /// This field is separate from any invoker the base classes keep, and only the four
        /// IMACityUrbanScenery members below use it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Buildings, Curbstone, Sidewalk and Type of ICityUrbanSceneryInternal are not declared in
        /// this class; the getters below reach them only through the interface cast.
        /// </summary>
        IMABuildings IMACityUrbanScenery.Buildings
        {
            get
            {
                // When a thread switch is needed, the getter calls itself again through the
                // invoker and returns that result, so the validity check runs only on the call
                // where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMABuildings> caller = new STAInvoker.STACallWrapper<IMABuildings>(() => ((IMACityUrbanScenery)this).Buildings);
                    return m_STAInvoker.Call<IMABuildings>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The cast succeeds only if the internal buildings object also implements
                        // IMABuildings; otherwise an InvalidCastException escapes instead of a
                        // value.
                        return (IMABuildings)((ICityUrbanSceneryInternal)this).Buildings;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        IMACurbstone IMACityUrbanScenery.Curbstone
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMACurbstone> caller = new STAInvoker.STACallWrapper<IMACurbstone>(() => ((IMACityUrbanScenery)this).Curbstone);
                    return m_STAInvoker.Call<IMACurbstone>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMACurbstone)((ICityUrbanSceneryInternal)this).Curbstone;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        IMASidewalk IMACityUrbanScenery.Sidewalk
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASidewalk> caller = new STAInvoker.STACallWrapper<IMASidewalk>(() => ((IMACityUrbanScenery)this).Sidewalk);
                    return m_STAInvoker.Call<IMASidewalk>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMASidewalk)((ICityUrbanSceneryInternal)this).Sidewalk;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Type here is the BuildingTypesInternal value of the urban settlement, a different
        /// enumeration from the SceneryTypesInternal exposed by CitySceneryAutomation.
        /// </summary>
        BuildingTypesInternal IMACityUrbanScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<BuildingTypesInternal> caller = new STAInvoker.STACallWrapper<BuildingTypesInternal>(() => ((IMACityUrbanScenery)this).Type);
                    return m_STAInvoker.Call<BuildingTypesInternal>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ICityUrbanSceneryInternal)this).Type;
                    }
                    else
                    {
                        // The using block still disposes the flag when this exception leaves the
                        // getter.
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion
    }
}
