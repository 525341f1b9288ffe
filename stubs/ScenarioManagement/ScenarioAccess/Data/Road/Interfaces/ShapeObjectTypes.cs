// Stand-in for the host's road data model: the kinds of shape objects (line, continuous, repeating, trajectory).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum ShapeObjectTypes
    {
        Line,
        ContinuousObject,
        RepeatingObject,
        TrajectoryObject,
        Flexible,
        Discrete,

        // The shape collection names the four kinds by these shorter names.
        Lateral = Line,
        Continuous = ContinuousObject,
        Repeating = RepeatingObject,
        Trajectory = TrajectoryObject
    }
}
