// Stand-in for the host's road data model: an environment object placed along a road (by S and D, or absolutely).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadObject : EnvironmentObject
    {
        private double s;
        private double d;
        private bool enableAbsoluteCoordinates;

        public RoadObject(RoadNetworkElement owner)
        {
            Owner = owner;
        }

        public RoadNetworkElement Owner { get; }

        /// <summary>
        /// The distance along the road's reference line; while absolute coordinates are on, that of
        /// the reference line point nearest X/Y.
        /// </summary>
        public double S
        {
            get { return EnableAbsoluteCoordinates ? Road.RoadCoordinatesOf(new Point(base.X, base.Y)).X : s; }
            set { Set(ref s, value); }
        }

        /// <summary>
        /// The lateral distance from the reference line, positive to the left; while absolute
        /// coordinates are on, that of X/Y from the reference line point nearest them.
        /// </summary>
        public double D
        {
            get { return EnableAbsoluteCoordinates ? Road.RoadCoordinatesOf(new Point(base.X, base.Y)).Y : d; }
            set { Set(ref d, value); }
        }

        /// <summary>
        /// While absolute coordinates are off, the road's point at S moved D to its left.
        /// </summary>
        public override double X
        {
            get { return EnableAbsoluteCoordinates ? base.X : Road.PoseAt(s).Offset(d).X; }
        }

        public override double Y
        {
            get { return EnableAbsoluteCoordinates ? base.Y : Road.PoseAt(s).Offset(d).Y; }
        }

        /// <summary>
        /// True where X, Y, Z and the angles place the object; false where S, D, RelativeZ and the
        /// relative angles do. Switching keeps the object where it is: the coordinates that now
        /// place it take the values the others gave.
        /// </summary>
        public bool EnableAbsoluteCoordinates
        {
            get
            {
                return enableAbsoluteCoordinates;
            }
            set
            {
                if (value && !enableAbsoluteCoordinates)
                {
                    base.X = X;
                    base.Y = Y;
                }
                else if (!value && enableAbsoluteCoordinates)
                {
                    Point onRoad = Road.RoadCoordinatesOf(new Point(base.X, base.Y));
                    Set(ref s, onRoad.X, nameof(S));
                    Set(ref d, onRoad.Y, nameof(D));
                }
                Set(ref enableAbsoluteCoordinates, value);
            }
        }

        private Road Road
        {
            get { return (Road)Owner; }
        }
    }
}
