// Stand-in for the host's road data model: the surface maps (layer list) of a road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        public MapHandler<RoadMapPoint> Maps { get; } = new MapHandler<RoadMapPoint>();
    }
}
