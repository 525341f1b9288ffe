// Stand-in for the host's road data model: a node of a junction shape, placed relative to the junction's reference point.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionNode : Node
    {
        private readonly JunctionPosition absolutePosition = new JunctionPosition();
        private bool synchronizing;

        public JunctionNode(Junction junction, Point relativePosition) : base(relativePosition)
        {
            Junction = junction;
            absolutePosition.PropertyChanged += (sender, e) => AbsolutePositionChanged();
        }

        /// <summary>
        /// The junction whose reference point the node is placed relative to; without one the
        /// relative position is taken as absolute.
        /// </summary>
        public Junction Junction { get; set; }

        public virtual JunctionSectionTypes SectionType
        {
            get { return JunctionSectionTypes.LinearTangent; }
        }

        /// <summary>
        /// The node's place in world coordinates; setting its X or Y moves the node.
        /// </summary>
        public override Position AbsolutePosition
        {
            get
            {
                Position absolute = Junction == null ? new Position(RelativePosition.X, RelativePosition.Y) : Junction.ReferencePosition.ToAbsolute(new Position(RelativePosition.X, RelativePosition.Y));
                synchronizing = true;
                absolutePosition.X = absolute.X;
                absolutePosition.Y = absolute.Y;
                absolutePosition.Z = absolute.Z;
                synchronizing = false;
                return absolutePosition;
            }
        }

        private void AbsolutePositionChanged()
        {
            if (synchronizing)
            {
                return;
            }
            Position relative = Junction == null ? new Position(absolutePosition.X, absolutePosition.Y) : Junction.ReferencePosition.ToRelative(absolutePosition);
            RelativePosition.X = relative.X;
            RelativePosition.Y = relative.Y;
        }
    }
}
