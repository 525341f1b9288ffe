// Stand-in for the host's road data model: a junction position is a placed point shapes can refer to.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionPosition : IPositionExtended
    {
    }
}
