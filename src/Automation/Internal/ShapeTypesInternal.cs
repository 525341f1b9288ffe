namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    /// <summary>
    /// Lateral, Continuous, Repeating and Trajectory are the names the shape collection uses for the
    /// four kinds of shape objects.
    /// </summary>
    public enum ShapeTypesInternal
    {
        Line,
        ContinuousObject,
        RepeatingObject,
        TrajectoryObject,
        Station,
        Discrete,
        Stationary,
        Lateral = Line,
        Continuous = ContinuousObject,
        Repeating = RepeatingObject,
        Trajectory = TrajectoryObject
    }
}
