// Stand-in for the host's older road data model: the types of the surface maps.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public enum MapTypes
    {
        mtCustom,
        mtSine,
        mtTrapezoid,
        FrictionMap,
        TireMap
    }
}
