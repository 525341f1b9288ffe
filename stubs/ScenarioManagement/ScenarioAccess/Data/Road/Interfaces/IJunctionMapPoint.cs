// Stand-in for the host's road data model: the start point of a map on a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionMapPoint : IPoint
    {
        double Rho { get; set; }
    }
}
