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
        /// The distance along the road's reference line.
        /// </summary>
        public double S
        {
            get { return s; }
            set { Set(ref s, value); }
        }

        /// <summary>
        /// The lateral distance from the reference line, positive to the left.
        /// </summary>
        public double D
        {
            get { return d; }
            set { Set(ref d, value); }
        }

        /// <summary>
        /// True where X, Y, Z and the angles place the object; false where S, D, RelativeZ and the
        /// relative angles do.
        /// </summary>
        public bool EnableAbsoluteCoordinates
        {
            get { return enableAbsoluteCoordinates; }
            set { Set(ref enableAbsoluteCoordinates, value); }
        }
    }
}
