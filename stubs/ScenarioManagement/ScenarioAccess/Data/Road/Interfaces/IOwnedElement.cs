// Stand-in for the host's road data model: a data object that belongs to a road or junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IOwnedElement
    {
        RoadNetworkElement Owner { get; }
    }
}
