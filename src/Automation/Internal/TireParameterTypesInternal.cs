namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    /// <summary>
    /// Surface properties accept Dry and the values 5 through 8, and store them by value.
    /// </summary>
    public enum TireParameterTypesInternal
    {
        Dry = 4,
        Winter = 5,
        Summer = 6,
        Highperformance = 7,
        Normal = 8
    }
}
