// Stand-in for the host's road data model: why a trajectory shape object is not consistent.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum TrajectoryViolationTypesInternal
    {
        None,
        TooFewNodes,
        StartNotConnected,
        EndNotConnected,
        StartAndEndNotConnected
    }
}
