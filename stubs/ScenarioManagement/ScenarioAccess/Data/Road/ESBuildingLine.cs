// Stand-in for the host's road data model: the building line of a town section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESBuildingLine : ESInterval
    {
    }
}
