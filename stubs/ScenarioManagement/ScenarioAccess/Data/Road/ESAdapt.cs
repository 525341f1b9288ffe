// Stand-in for the host's road data model: a junction border scenery that adapts to its surroundings.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESAdapt : EnvironmentSection
    {
        public ESAdapt() : base(EnvironmentSectionTypes.Adapt)
        {
        }
    }
}
