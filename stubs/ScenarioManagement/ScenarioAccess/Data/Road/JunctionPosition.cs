// Stand-in for the host's road data model: a position in a junction (its reference point, or a point relative to it).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionPosition : Position, IJunctionPosition, IJunctionConnectionPointPosition
    {
        public JunctionPosition()
        {
        }

        public JunctionPosition(double x, double y, double z = 0.0, double angleZ = 0.0) : base(x, y, z, angleZ)
        {
        }

        public override Position Clone()
        {
            return new JunctionPosition(X, Y, Z, AngleZ) { HeightSlope = HeightSlope, LateralSlope = LateralSlope };
        }

        /// <summary>
        /// Moves the point by distance in the plane, in the direction of its heading turned by angle
        /// (degrees, counter-clockwise).
        /// </summary>
        public void MoveOnXYPlane(double angle, double distance)
        {
            double direction = (AngleZ + angle) * Math.PI / 180.0;
            X += Math.Cos(direction) * distance;
            Y += Math.Sin(direction) * distance;
        }

        /// <summary>
        /// The world position of a position given relative to this one (x along this heading).
        /// </summary>
        public JunctionPosition ToAbsolute(Position relative)
        {
            double heading = AngleZ * Math.PI / 180.0;
            double cos = Math.Cos(heading);
            double sin = Math.Sin(heading);
            return new JunctionPosition(X + cos * relative.X - sin * relative.Y, Y + sin * relative.X + cos * relative.Y, Z + relative.Z, AngleZ + relative.AngleZ)
            {
                HeightSlope = relative.HeightSlope,
                LateralSlope = relative.LateralSlope
            };
        }

        /// <summary>
        /// The position, relative to this one, of a world position.
        /// </summary>
        public JunctionPosition ToRelative(Position absolute)
        {
            double heading = AngleZ * Math.PI / 180.0;
            double cos = Math.Cos(heading);
            double sin = Math.Sin(heading);
            double dx = absolute.ReadOnlyX - X;
            double dy = absolute.ReadOnlyY - Y;
            return new JunctionPosition(cos * dx + sin * dy, -sin * dx + cos * dy, absolute.Z - Z, absolute.AngleZ - AngleZ)
            {
                HeightSlope = absolute.HeightSlope,
                LateralSlope = absolute.LateralSlope
            };
        }
    }
}
