// Stand-in for the host's road data model: road coordinates of world points, as shapes need them.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        /// <summary>
        /// The lateral coordinate (positive to the left) of the point, measured across the road at s.
        /// </summary>
        public double CalculateRelativeCoordinate(Point point, double s)
        {
            Pose pose = PoseAt(s);
            return pose.ToLocal(new Pose(point.X, point.Y, 0.0)).Y;
        }
    }
}
