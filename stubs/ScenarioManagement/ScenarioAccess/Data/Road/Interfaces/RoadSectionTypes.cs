// Stand-in for the host's road data model: whether a road node section is an arc.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum RoadSectionTypes
    {
        NoArc,
        Arc
    }
}
