// Stand-in for the host's road data model: RoadSideTypes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum RoadSideTypes
    {
        RoadSideLeft,
        RoadSideRight
    }
}
