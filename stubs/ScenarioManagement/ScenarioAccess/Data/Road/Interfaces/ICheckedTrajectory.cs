// Stand-in for the host's road data model: a junction path together with the result of its check.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface ICheckedTrajectory
    {
        ITrajectory Trajectory { get; }
    }
}
