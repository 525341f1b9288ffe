// Stand-in for the host's road data model: a shape object that is a path between connection points of its road or junction.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class TrajectoryObject : ShapeObjectBase
    {
        public TrajectoryObject(Shape shape) : base(shape)
        {
        }

        public override ShapeObjectTypes Type
        {
            get { return ShapeObjectTypes.TrajectoryObject; }
        }

        public bool IsValid
        {
            get { return Violation == TrajectoryViolationTypesInternal.None; }
        }

        /// <summary>
        /// A trajectory must start and end on the line across a connection point of its owner.
        /// </summary>
        public TrajectoryViolationTypesInternal Violation
        {
            get
            {
                int count = Shape.ReadOnlyNodes.Count;
                if (count < 2)
                {
                    return TrajectoryViolationTypesInternal.TooFewNodes;
                }
                bool start = IsConnected(Shape.ReadOnlyNodes[0]);
                bool end = IsConnected(Shape.ReadOnlyNodes[count - 1]);
                if (start && end)
                {
                    return TrajectoryViolationTypesInternal.None;
                }
                if (start)
                {
                    return TrajectoryViolationTypesInternal.EndNotConnected;
                }
                return end ? TrajectoryViolationTypesInternal.StartNotConnected : TrajectoryViolationTypesInternal.StartAndEndNotConnected;
            }
        }

        private bool IsConnected(INode node)
        {
            if (Shape.Owner == null)
            {
                return false;
            }
            Position position = node.AbsolutePosition;
            foreach (IConnectionPoint connectionPoint in Shape.Owner.ConnectionPointsExtended)
            {
                if (connectionPoint.IsPositionAlongConnectionPointLine(position))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
