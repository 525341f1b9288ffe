// Stand-in for the host's road data model: the surface conditions and tire parameters of surfaces and tire maps.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    /// <summary>
    /// The automation casts these values to and from TireParameterTypesInternal, so the order is that enum's.
    /// </summary>
    public enum SurfaceConditionTypes
    {
        Winter,
        Summer,
        Highperformance,
        Normal,
        Dry
    }
}
