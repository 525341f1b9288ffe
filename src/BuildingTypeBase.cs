using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// building type base class
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BuildingTypeBase : ValidElement
    {
        /// <summary>
        /// holds the data core object
        /// </summary>
        protected ESPredefinedSettlement EncapsulatedObject;

        #region ctor


        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="scenery">connected data object</param>
        protected BuildingTypeBase(ESPredefinedSettlement scenery)
        {
            // Unlike the other bases, this class has no base constructor taking the object, so
            // null is caught here first.
            if (scenery == null)
            {
                throw new ArgumentNullException("scenery");
            }

            this.EncapsulatedObject = scenery;
        }

        #endregion

        #region ci overrides
        /// <summary>
        /// disable the encapsulated object
        /// </summary>
        protected override void DisableElement()
        {
            this.EncapsulatedObject = null;
        }
        #endregion

        #region gui properties
        /// <summary>
        /// the building type
        /// </summary>
        public BuildingTypesInternal Type
        {
            get
            {
                // Only these six settlement types map to automation values; any other value throws
                // rather than returning a default.
                switch (this.EncapsulatedObject.SettlementType)
                {
                    case ESSettlementTypes.Metro:
                        return BuildingTypesInternal.Metro;
                    case ESSettlementTypes.Urban:
                        return BuildingTypesInternal.Urban;
                    case ESSettlementTypes.Rural:
                        return BuildingTypesInternal.Rural;
                    case ESSettlementTypes.Uninhabited:
                        return BuildingTypesInternal.eUNINHABITED;
                    case ESSettlementTypes.Village:
                        return BuildingTypesInternal.eVILLAGE;
                    case ESSettlementTypes.City:
                        return BuildingTypesInternal.eCITY;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion
    }
}
