// Stand-in for the host's road data model: the surface conditions and tire parameters of surfaces and tire maps.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    /// <summary>
    /// The automation casts these values to and from TireParameterTypesInternal, so the values are that enum's.
    /// </summary>
    public enum SurfaceConditionTypes
    {
        Dry = 4,
        Winter = 5,
        Summer = 6,
        Highperformance = 7,
        Normal = 8
    }
}
