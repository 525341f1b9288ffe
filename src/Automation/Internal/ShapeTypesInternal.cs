namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ShapeTypesInternal
    {
        Line,
        ContinuousObject,
        RepeatingObject,
        TrajectoryObject,
        Continuous,
        Station,
        Discrete,
        Stationary,
        Lateral,
        Repeating,
        Trajectory
    }
}
