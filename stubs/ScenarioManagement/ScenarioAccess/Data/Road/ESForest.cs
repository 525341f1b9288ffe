// Stand-in for the host's road data model: the forest beside a predefined section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESForest : PropertyReferenceContainer
    {
        public ForestDensityType ForestDensityType { get; set; }
    }
}
