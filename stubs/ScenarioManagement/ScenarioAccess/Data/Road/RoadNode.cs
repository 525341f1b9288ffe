// Stand-in for the host's road data model: a node of a road shape, placed at S (RelativePosition.X) along the road and D (RelativePosition.Y) to its left.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadNode : Node
    {
        private RoadSectionTypes sectionType = RoadSectionTypes.NoArc;

        public RoadNode(Road road, double s, double d) : base(new Point(s, d))
        {
            Road = road;
        }

        /// <summary>
        /// The road the node is placed along; null where the node is not placed on a road.
        /// </summary>
        public Road Road { get; set; }

        public RoadSectionTypes SectionType
        {
            get { return sectionType; }
            set { Set(ref sectionType, value); }
        }

        /// <summary>
        /// Without a road, S and D are taken as X and Y.
        /// </summary>
        public override Position AbsolutePosition
        {
            get
            {
                if (Road == null)
                {
                    return new Position(RelativePosition.X, RelativePosition.Y);
                }
                double s = Math.Max(0.0, Math.Min(Road.Length, RelativePosition.X));
                Pose pose = Road.PoseAt(s).Offset(RelativePosition.Y);
                return new Position(pose.X, pose.Y, Road.RoadStartParameter.Z, Pose.ToDegrees(pose.Heading));
            }
        }
    }
}
