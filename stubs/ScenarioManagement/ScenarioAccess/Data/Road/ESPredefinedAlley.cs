// Stand-in for the host's road data model: an alley section (a road lined with trees).
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESPredefinedAlley : ESPredefined
    {
        public ESPredefinedAlley() : base(EnvironmentSectionTypes.Alley)
        {
        }

        public ESTreeLine TreeLine { get; } = new ESTreeLine();
    }
}
