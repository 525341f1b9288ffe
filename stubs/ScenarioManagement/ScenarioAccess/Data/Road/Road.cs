// Stand-in for the host's road data model: a road of the network, its course given by a start parameter and segments.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road : RoadNetworkElement
    {
        public const int MaximalLanesPerDirection = 10;

        private int directLanes = 1;
        private int oncomingLanes = 1;
        private bool roadClosed;
        private LineInterpretationTypes lineInterpretation = LineInterpretationTypes.Band;

        public Road()
        {
            Segments = new SegmentHandler();
            Segments.Add(new Straight { Name = "Segment 1" });
            RoadStartParameter = new RoadStartParameter(Segments.StartParameter, Heights, LateralSlopes);
            StartConnectionPoint = new RoadConnectionPoint(this, true);
            EndConnectionPoint = new RoadConnectionEndPoint(this);
            connectionPointList.Add(StartConnectionPoint);
            connectionPointList.Add(EndConnectionPoint);
            Segments.GeometryChanged += (sender, e) => OnGeometryChanged();
            OnGeometryChanged();
        }

        public override RoadNetworkTypes RoadNetworkTypes
        {
            get { return RoadNetworkTypes.Road; }
        }

        public SegmentHandler Segments { get; }

        public RoadStartParameter RoadStartParameter { get; }

        public RoadConnectionPoint StartConnectionPoint { get; }

        public RoadConnectionPoint EndConnectionPoint { get; }

        /// <summary>
        /// The sum of the segments' lengths.
        /// </summary>
        public double Length
        {
            get { return Segments.Length; }
        }

        /// <summary>
        /// True once CloseRoad joined the road's end to its start, until its course changes so that
        /// they no longer meet.
        /// </summary>
        public bool RoadClosed
        {
            get { return roadClosed; }
            private set { Set(ref roadClosed, value); }
        }

        /// <summary>
        /// Lanes in the road's direction; values outside 0..MaximalLanesPerDirection, or leaving the
        /// road without lanes, are not taken.
        /// </summary>
        public int DirectLanes
        {
            get
            {
                return directLanes;
            }
            set
            {
                if (LanesAllowed(value, oncomingLanes))
                {
                    Set(ref directLanes, value);
                }
            }
        }

        /// <summary>
        /// Lanes against the road's direction; same limits as DirectLanes.
        /// </summary>
        public int OncomingLanes
        {
            get
            {
                return oncomingLanes;
            }
            set
            {
                if (LanesAllowed(directLanes, value))
                {
                    Set(ref oncomingLanes, value);
                }
            }
        }

        public LineInterpretationTypes LineInterpretation
        {
            get { return lineInterpretation; }
            set { Set(ref lineInterpretation, value); }
        }

        /// <summary>
        /// Joins the road's end to its start: the last segment becomes a spline that ends where the
        /// road starts, in the start's direction. Needs at least two segments.
        /// </summary>
        public bool CloseRoad()
        {
            if (Segments.Count < 2)
            {
                return false;
            }
            int last = Segments.Count - 1;
            Segments.ChangeType(last, SegmentTypes.Spline);
            ((Spline)Segments[last]).SetAbsoluteEnd(Segments.StartPose);
            RoadClosed = true;
            return true;
        }

        public override void ResetLaneLinksToDefault()
        {
            ResetLaneLinks();
        }

        /// <summary>
        /// Resets the lane links of the road's lane sections; implemented with the lane data.
        /// </summary>
        partial void ResetLaneLinks();

        internal void SetLanes(int direct, int oncoming)
        {
            if (LanesAllowed(direct, oncoming))
            {
                Set(ref directLanes, direct, nameof(DirectLanes));
                Set(ref oncomingLanes, oncoming, nameof(OncomingLanes));
            }
        }

        /// <summary>
        /// The world pose at distance s along the road.
        /// </summary>
        internal Pose PoseAt(double s)
        {
            return Segments.PoseAt(s);
        }

        internal bool MoveConnectionPoint(RoadConnectionPoint point, Position target)
        {
            Pose wanted = TargetPose(point, target);
            if (point.IsStart)
            {
                Segments.SetStart(wanted);
            }
            else
            {
                Pose start = Segments.StartPose;
                Pose end = Segments.EndPose;
                Segments.SetStart(wanted.Transform(end.ToLocal(start)));
            }
            return true;
        }

        /// <summary>
        /// Reshapes the first (at the start) or last (at the end) segment into a spline, so that the
        /// rest of the road keeps its place.
        /// </summary>
        internal bool ModifyConnectionPoint(RoadConnectionPoint point, Position target)
        {
            Pose wanted = TargetPose(point, target);
            if (point.IsStart)
            {
                Pose firstEnd = Segments[0].EndPose;
                Segments.SetStart(wanted);
                Segments.ChangeType(0, SegmentTypes.Spline);
                ((Spline)Segments[0]).SetAbsoluteEnd(firstEnd);
            }
            else
            {
                int last = Segments.Count - 1;
                Segments.ChangeType(last, SegmentTypes.Spline);
                ((Spline)Segments[last]).SetAbsoluteEnd(wanted);
            }
            return true;
        }

        private static Pose TargetPose(RoadConnectionPoint point, Position target)
        {
            double heading = target.AngleZ - (point.IsStart ? 180.0 : 0.0);
            return new Pose(target.ReadOnlyX, target.ReadOnlyY, Pose.ToRadians(heading));
        }

        private static bool LanesAllowed(int direct, int oncoming)
        {
            return direct >= 0 && oncoming >= 0 && direct <= MaximalLanesPerDirection && oncoming <= MaximalLanesPerDirection
                && direct + oncoming > 0;
        }

        private void OnGeometryChanged()
        {
            if (StartConnectionPoint == null)
            {
                return;
            }
            StartConnectionPoint.Update(Segments.StartPose, RoadStartParameter.Z);
            EndConnectionPoint.Update(Segments.EndPose, RoadStartParameter.Z);
            if (RoadClosed && !EndsAtStart())
            {
                RoadClosed = false;
            }
            OnPropertyChanged(nameof(Length));
        }

        private bool EndsAtStart()
        {
            Pose start = Segments.StartPose;
            Pose end = Segments.EndPose;
            double angle = Math.Abs(Math.IEEERemainder(Pose.ToDegrees(end.Heading - start.Heading), 360.0));
            return Math.Abs(start.X - end.X) < 1e-4 && Math.Abs(start.Y - end.Y) < 1e-4 && angle < 1e-3;
        }
    }
}
