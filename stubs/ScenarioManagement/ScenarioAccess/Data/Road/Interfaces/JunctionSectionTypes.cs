// Stand-in for the host's road data model: the kinds of section between two junction shape nodes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum JunctionSectionTypes
    {
        LinearTangent,
        Spline
    }
}
