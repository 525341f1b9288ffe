/*
 * Wraps a rural settlement as a COM-visible automation object that exposes its tree collection and
 * its building type. The constructor rejects any settlement that is not rural and builds one
 * ForestAutomation over the encapsulated object. The COM getters first hand the call to an
 * STAInvoker when it reports that a switch is needed. They then check IsValid inside an
 * AutomationFlag scope and throw a COMException on an invalidated object. DisableElement
 * invalidates the forest wrapper before the base element.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMACityRuralScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CityRuralSceneryAutomation : BuildingTypeBase, IMACityRuralScenery, ICityRuralSceneryInternal
    {
        #region construction

        /// <summary>
        /// Constructs a new rural city scenery.
        /// </summary>
        public CityRuralSceneryAutomation(ESPredefinedSettlement scenery)
            : base(scenery)
        {
            // The check runs after the base constructor has already stored the settlement, so a
            // non-rural input fails here with an ArgumentException and the object is never handed
            // out.
            if (scenery.SettlementType != ESSettlementTypes.Rural)
                throw new System.ArgumentException("City is not of type rural.");
            // One forest wrapper is made per scenery, and every later Trees read returns this same
            // instance.
            trees = new ForestAutomation(EncapsulatedObject);
        }

        #endregion
        #region member variables

        private ForestAutomation trees;

        #endregion
        #region member methods

        protected override void DisableElement()
        {
            // Invalidating the child first means a forest reference obtained earlier also throws
            // once this scenery is disabled.
            trees.IsValid = false;
            base.DisableElement();
        }

        #endregion
        #region IMACityRuralScenery Members

        private STAInvoker m_STAInvoker = new STAInvoker();

        IMAForest IMACityRuralScenery.Trees
        {
            get
            {
                // When a thread switch is needed, the getter calls itself again through the
                // invoker and returns that result, so the checks below run only on the call where
                // InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAForest> caller = new STAInvoker.STACallWrapper<IMAForest>(() => ((IMACityRuralScenery)this).Trees);
                    return m_STAInvoker.Call<IMAForest>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMAForest)((ICityRuralSceneryInternal)this).Trees;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        BuildingTypesInternal IMACityRuralScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<BuildingTypesInternal> caller = new STAInvoker.STACallWrapper<BuildingTypesInternal>(() => ((IMACityRuralScenery)this).Type);
                    return m_STAInvoker.Call<BuildingTypesInternal>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ICityRuralSceneryInternal)this).Type;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion
        #region Internal Interface ICityRuralSceneryInternal Implementation

        /// <summary>
        /// Returns the collection of trees.
        /// </summary>
        public IForestInternal Trees
        {
            get { return trees; }
        }

        #endregion
    }
}
