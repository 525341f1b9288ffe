// Stand-in for the host's road geometry engine: a position with heading (radians) in the plane.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    internal struct Pose
    {
        public double X;
        public double Y;
        public double Heading;

        public Pose(double x, double y, double heading)
        {
            X = x;
            Y = y;
            Heading = heading;
        }

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Wraps an angle in degrees into (-180, 180].
        /// </summary>
        public static double NormalizeDegrees(double degrees)
        {
            double result = Math.IEEERemainder(degrees, 360.0);
            return result <= -180.0 ? result + 360.0 : result;
        }

        public static Pose FromVector(SplineVector vector)
        {
            return new Pose(vector.X, vector.Y, ToRadians(vector.Tangent));
        }

        /// <summary>
        /// Maps a point given in this pose's frame (x along the heading) to the world.
        /// </summary>
        public Pose Transform(Pose local)
        {
            double cos = Math.Cos(Heading);
            double sin = Math.Sin(Heading);
            return new Pose(X + cos * local.X - sin * local.Y, Y + sin * local.X + cos * local.Y, Heading + local.Heading);
        }

        /// <summary>
        /// Maps a world pose into this pose's frame.
        /// </summary>
        public Pose ToLocal(Pose world)
        {
            double cos = Math.Cos(Heading);
            double sin = Math.Sin(Heading);
            double dx = world.X - X;
            double dy = world.Y - Y;
            return new Pose(cos * dx + sin * dy, -sin * dx + cos * dy, world.Heading - Heading);
        }

        /// <summary>
        /// Moves the pose sideways by d, positive to the left of the heading.
        /// </summary>
        public Pose Offset(double d)
        {
            return new Pose(X - Math.Sin(Heading) * d, Y + Math.Cos(Heading) * d, Heading);
        }
    }
}
