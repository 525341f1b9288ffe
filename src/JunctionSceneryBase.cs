using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for junction scenery automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class JunctionSceneryBase : AliasElement
    {
        #region members

        /// <summary>
        /// holds the data core object
        /// </summary>
        protected IEnvironmentSection EncapsulatedObject;
        #endregion

        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="scenery">connected data object</param>
        protected JunctionSceneryBase(IEnvironmentSection scenery) : base(scenery)
        {
            if (scenery == null)
            {
                throw new ArgumentNullException("scenery");
            }

            this.EncapsulatedObject = scenery;
        }

        #endregion

        #region gui properties
        /// <summary>
        /// returns the junction scenery type
        /// </summary>
        public JunctionSceneryTypes Type
        {
            get
            {
                // Settlement maps to eOPEN_FIELD and OpenField to eOPEN_FIELD2; scripts depend on
                // these exact values, so the mapping must not be changed.
                if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.Settlement)
                {
                    return JunctionSceneryTypes.eOPEN_FIELD;
                }
                else if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.EmptyEnvironment)
                {
                    return JunctionSceneryTypes.eEMPTY_ENVIRONMENT;
                }
                else if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.OpenField)
                {
                    return JunctionSceneryTypes.eOPEN_FIELD2;
                }
                else if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.Adapt)
                {
                    return JunctionSceneryTypes.Adapt;
                }
                else if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.Bridge)
                {
                    return JunctionSceneryTypes.Bridge;
                }
                else if (this.EncapsulatedObject.Type == EnvironmentSectionTypes.Batter)
                {
                    // A cutting is wrapped as a batter section.
                    return JunctionSceneryTypes.Cutting;
                }
                // Any section type other than the six handled here throws.
                throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #region ci overrides
        /// <summary>
        /// disable the encapsulated object
        /// </summary>
        protected override void DisableElement()
        {
            // The object is released before the base disables, so any later access throws.
            this.EncapsulatedObject = null;
            base.DisableElement();
        }
        #endregion
    }
}
