// Stand-in for the host's road data model: the tree line of an alley section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESTreeLine : ESInterval
    {
    }
}
