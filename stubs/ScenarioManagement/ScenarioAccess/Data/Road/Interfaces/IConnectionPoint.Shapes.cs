// Stand-in for the host's road data model: what shapes ask a connection point.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IConnectionPoint
    {
        bool IsPositionAlongConnectionPointLine(IPositionExtended position);
    }
}
