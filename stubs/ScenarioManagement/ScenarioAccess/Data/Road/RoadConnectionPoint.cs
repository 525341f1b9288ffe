// Stand-in for the host's road data model: the start or end of a road, where it connects to a road or junction.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadConnectionPoint : ConnectionPoint
    {
        private readonly RoadConnectionPointPosition position = new RoadConnectionPointPosition();

        public RoadConnectionPoint(Road owner, bool isStart) : base(owner)
        {
            IsStart = isStart;
        }

        public Road Road
        {
            get { return (Road)Owner; }
        }

        public bool IsStart { get; }

        /// <summary>
        /// A road counts offsets as D, to its left; a junction to the right of its point facing out of
        /// it. So the sign keeps where two roads meet head to tail or a road ends at a junction, and
        /// changes where two starts or two ends meet or a road starts at a junction.
        /// </summary>
        public override int Orientation
        {
            get { return ((CounterPart as RoadConnectionPoint)?.IsStart ?? true) == IsStart ? 1 : -1; }
        }

        public override Position AbsolutePositionExtended
        {
            get { return position; }
        }

        /// <summary>
        /// Follows the road: at the start the point faces against the road's direction, at the end
        /// along it.
        /// </summary>
        internal void Update(Pose pose, double z)
        {
            position.X = pose.X;
            position.Y = pose.Y;
            position.Z = z;
            position.AngleZ = Pose.ToDegrees(pose.Heading) + (IsStart ? 180.0 : 0.0);
        }

        /// <summary>
        /// Takes the lane counts of a connected road; where both roads run the same way through the
        /// connection (start to end) they are kept, otherwise direct and oncoming swap.
        /// </summary>
        public override void AdaptFromCounterpart()
        {
            if (CounterPart is RoadConnectionPoint other)
            {
                bool sameDirection = other.IsStart != IsStart;
                int direct = sameDirection ? other.Road.DirectLanes : other.Road.OncomingLanes;
                int oncoming = sameDirection ? other.Road.OncomingLanes : other.Road.DirectLanes;
                Road.SetLanes(direct, oncoming);
            }
        }

        protected override bool MoveOwnerTo(Position target)
        {
            return Road.MoveConnectionPoint(this, target);
        }

        protected override bool ModifyOwnerTo(Position target)
        {
            return Road.ModifyConnectionPoint(this, target);
        }
    }
}
