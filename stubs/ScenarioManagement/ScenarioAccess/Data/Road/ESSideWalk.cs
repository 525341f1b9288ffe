// Stand-in for the host's road data model: the sidewalk of a section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESSideWalk : ESMandatoryItem
    {
        public double GapWidth { get; set; }

        public ESSideWalkTextureTypes SidewalkTexture { get; set; }
    }
}
