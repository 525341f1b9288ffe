// Stand-in for the host's road data model: the kinds of road network elements.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum RoadNetworkTypes
    {
        Road,
        Junction,

        // The shape's node list names a junction's shapes by this name.
        JunctionGraph = Junction
    }
}
