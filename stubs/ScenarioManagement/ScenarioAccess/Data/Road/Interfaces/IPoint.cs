// Stand-in for the host's road data model: a point with settable coordinates.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IPoint
    {
        double X { get; set; }

        double Y { get; set; }
    }
}
