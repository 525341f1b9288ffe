// Stand-in for the host's road data model: the floor of a predefined section, the ground the forest stands on.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESSectionFloor : PropertyReferenceContainer
    {
        public double Width { get; set; }
    }
}
