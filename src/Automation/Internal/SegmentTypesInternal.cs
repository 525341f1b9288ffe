namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    /// <summary>
    /// Line, Circle and Parameter are the names the segment wrappers use for the straight, circular
    /// and spline segments.
    /// </summary>
    public enum SegmentTypesInternal
    {
        Straight,
        Circular,
        Clothoid,
        Spline,
        Spiral,
        Line = Straight,
        Circle = Circular,
        Parameter = Spline
    }
}
