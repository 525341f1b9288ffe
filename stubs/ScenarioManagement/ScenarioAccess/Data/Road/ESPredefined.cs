// Stand-in for the host's road data model: a predefined scenery section with its items.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ESPredefined : EnvironmentSection
    {
        private bool forestEnabled;

        protected ESPredefined(EnvironmentSectionTypes type) : base(type)
        {
        }

        public ESEmbankment Embankment { get; } = new ESEmbankment();

        public ESSectionFloor ScenerySectionFloor { get; } = new ESSectionFloor();

        public ESForest Forest { get; } = new ESForest();

        public bool ForestEnabled
        {
            get { return forestEnabled; }
            set { Set(ref forestEnabled, value); }
        }

        public ESCurbstone Curbstone { get; } = new ESCurbstone();

        public ESSideWalk SideWalk { get; } = new ESSideWalk();

        public ESBuildingLine BuildingLine { get; } = new ESBuildingLine();

        public ESBridgeItem Bridge { get; } = new ESBridgeItem();

        public ESReflectorPost ReflectorPost { get; } = new ESReflectorPost();
    }
}
