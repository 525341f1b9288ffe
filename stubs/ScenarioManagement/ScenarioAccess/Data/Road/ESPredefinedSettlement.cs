// Stand-in for the host's road data model: a town section and its kind of settlement.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESPredefinedSettlement : ESPredefined
    {
        private ESSettlementTypes settlementType;

        public ESPredefinedSettlement() : base(EnvironmentSectionTypes.Town)
        {
        }

        public ESSettlementTypes SettlementType
        {
            get { return settlementType; }
            set { Set(ref settlementType, value); }
        }

        public ESStreetLamp StreetLamp { get; } = new ESStreetLamp();
    }
}
