// Stand-in for the host's road data model: the geometry types of road segments.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum SegmentTypes
    {
        Straight,
        Circular,
        Clothoid,
        Spline,
        GeneralSpiral,
        Line = Straight,
        Parameter = Spline
    }
}
