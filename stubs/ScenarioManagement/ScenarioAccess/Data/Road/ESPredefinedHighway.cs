// Stand-in for the host's road data model: a highway section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESPredefinedHighway : ESPredefined
    {
        public ESPredefinedHighway() : base(EnvironmentSectionTypes.Highway)
        {
        }

        public ESNoiseBarrier NoiseBarrier { get; } = new ESNoiseBarrier();

        public ESGuardRail GuardRail { get; } = new ESGuardRail();
    }
}
