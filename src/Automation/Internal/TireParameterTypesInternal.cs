namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum TireParameterTypesInternal
    {
        Winter,
        Summer,
        Highperformance,
        Normal,
        Dry
    }
}
