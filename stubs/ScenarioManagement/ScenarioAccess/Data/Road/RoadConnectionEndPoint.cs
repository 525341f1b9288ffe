// Stand-in for the host's road data model: the connection point at the end of a road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadConnectionEndPoint : RoadConnectionPoint
    {
        public RoadConnectionEndPoint(Road owner) : base(owner, false)
        {
        }
    }
}
