// Stand-in for the host's road data model: a position marker on a road, placed by S along the road and D across it.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadPositionMarker : PositionMarker
    {
        private double s;
        private double d;

        public RoadPositionMarker(RoadNetworkElement owner, int id) : base(owner, id)
        {
        }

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
    }
}
