namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum SegmentTypesInternal
    {
        Straight,
        Circular,
        Clothoid,
        Spline,
        Line,
        Parameter,
        Spiral,
        Circle
    }
}
