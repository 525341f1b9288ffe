// Stand-in for the host's road data model: road coordinates of world points, as shapes and environment objects need them.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        /// <summary>
        /// The road coordinates of the point: X is S of the reference line point nearest to it (the
        /// nearest of points 1 m apart, refined by steps along the tangent), Y its D there.
        /// </summary>
        internal Point RoadCoordinatesOf(Point point)
        {
            Func<double, double> distance = s =>
            {
                Pose pose = PoseAt(s);
                return Math.Pow(pose.X - point.X, 2) + Math.Pow(pose.Y - point.Y, 2);
            };
            double nearest = 0.0;
            double nearestDistance = distance(nearest);
            for (double s = 1.0; s < Length + 1.0; s += 1.0)
            {
                double candidate = Math.Min(s, Length);
                double candidateDistance = distance(candidate);
                if (candidateDistance < nearestDistance)
                {
                    nearest = candidate;
                    nearestDistance = candidateDistance;
                }
            }
            for (int i = 0; i < 20; i++)
            {
                nearest = Math.Max(0.0, Math.Min(Length, nearest + PoseAt(nearest).ToLocal(new Pose(point.X, point.Y, 0.0)).X));
            }
            return new Point(nearest, CalculateRelativeCoordinate(point, nearest));
        }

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
