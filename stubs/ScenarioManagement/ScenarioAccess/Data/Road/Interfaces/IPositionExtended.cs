// Stand-in for the host's road data model: a placed point as shapes read it (coordinates and heading).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IPositionExtended
    {
        double ReadOnlyX { get; }

        double ReadOnlyY { get; }

        double AngleZ { get; }
    }
}
