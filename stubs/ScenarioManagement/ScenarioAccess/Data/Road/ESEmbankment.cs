// Stand-in for the host's road data model: the embankment of a predefined section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESEmbankment : PropertyReferenceContainer
    {
        public double Width { get; set; }
    }
}
