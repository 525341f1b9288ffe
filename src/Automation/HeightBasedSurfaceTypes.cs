namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    public enum HeightBasedSurfaceTypes
    {
        mtBrakeImpact,
        mtSine,
        mtTrapezoid,
        Custom,
        eCUSTOMHEIGHTMAP,
        CustomHeightSurface,
        CustomSurface,
        SinusoidalSurface,
        TrapezoidalSurface,
        HeightSine,
        SinusHeight,
        Trapezoid,
        TrapezoidHeightMap
    }
}
