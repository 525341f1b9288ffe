// Stand-in for the host's road data model: a position in a junction (its reference point or a point relative to it).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionPosition : IPoint
    {
        double AngleZ { get; set; }
    }
}
