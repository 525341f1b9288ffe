namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    /// <summary>
    /// The road and junction lists and the maps name each kind of map differently; the names of one
    /// kind (custom height, sine, trapezoid) are one value.
    /// </summary>
    public enum HeightBasedSurfaceTypes
    {
        mtBrakeImpact,
        mtSine,
        mtTrapezoid,
        Custom = mtBrakeImpact,
        eCUSTOMHEIGHTMAP = mtBrakeImpact,
        CustomHeightSurface = mtBrakeImpact,
        CustomSurface = mtBrakeImpact,
        SinusoidalSurface = mtSine,
        TrapezoidalSurface = mtTrapezoid,
        HeightSine = mtSine,
        SinusHeight = mtSine,
        Trapezoid = mtTrapezoid,
        TrapezoidHeightMap = mtTrapezoid
    }
}
