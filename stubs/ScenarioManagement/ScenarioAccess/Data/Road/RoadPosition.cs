// Stand-in for the host's road data model: a position in a road's frame (X along the road, Y to its left).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadPosition : Position
    {
        public RoadPosition(Point point) : base(point.X, point.Y)
        {
        }
    }
}
