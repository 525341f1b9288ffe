// Stand-in for the host's older road data model: the surface conditions of surfaces and tire maps.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    /// <summary>
    /// The automation casts these values to and from TireParameterTypesInternal, where Dry is 4.
    /// Ice and Icy name the same condition.
    /// </summary>
    public enum SurfaceConditionTypes
    {
        Dry = 4,
        Wet,
        Icy,
        Snow,
        Ice = Icy
    }
}
