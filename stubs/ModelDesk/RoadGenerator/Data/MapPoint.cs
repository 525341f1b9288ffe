// Stand-in for the host's older road data model: the start point of a surface map.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class MapPoint : Point
    {
    }
}
