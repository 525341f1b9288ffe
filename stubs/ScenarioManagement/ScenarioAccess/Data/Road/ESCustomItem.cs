// Stand-in for the host's road data model: a scenery item placed at a distance beside the road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ESCustomItem : ESBaseItem
    {
        public double DistanceToRoad { get; set; }
    }
}
