// Stand-in for the host's road data model: the street lamps of a town section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESStreetLamp : ESInterval
    {
    }
}
