// Stand-in for the host's road data model: the marker a section handler keeps behind a road's last
// section (no length, no Next).
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESRoadEnd : EnvironmentSection
    {
        public ESRoadEnd() : base(EnvironmentSectionTypes.DefaultScenery)
        {
            Name = "End";
            Length = 0.0;
        }
    }
}
