// Stand-in for the host's road data model: a shape of a road; its nodes are placed at S (along the road) and D (to its left).
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadShape : Shape
    {
        public override RoadNetworkTypes Type
        {
            get { return RoadNetworkTypes.Road; }
        }

        public Road Road
        {
            get { return Owner as Road; }
        }

        /// <summary>
        /// The shape's place is its first node; moving it moves every node. An S outside the road is
        /// not taken.
        /// </summary>
        public double S
        {
            get
            {
                return ReadOnlyNodes[0].RelativePosition.X;
            }
            set
            {
                if (value < 0.0 || (Road != null && value > Road.Length))
                {
                    return;
                }
                MoveNodes(value - S, 0.0);
                OnPropertyChanged(nameof(S));
            }
        }

        public double D
        {
            get
            {
                return ReadOnlyNodes[0].RelativePosition.Y;
            }
            set
            {
                MoveNodes(0.0, value - D);
                OnPropertyChanged(nameof(D));
            }
        }

        /// <summary>
        /// Gives the node the section type (arc or not) towards the next node.
        /// </summary>
        public void ChangeNodeType(INode node, RoadSectionTypes type)
        {
            RoadNode roadNode = node as RoadNode;
            if (roadNode == null || !ReadOnlyNodes.Contains(node))
            {
                throw new System.ArgumentException("The node is not a node of this shape.", nameof(node));
            }
            roadNode.SectionType = type;
        }

        protected override INode CreateNode(double x, double y)
        {
            return new RoadNode(Road, x, y);
        }

        protected override void OnOwnerChanged()
        {
            foreach (INode node in ReadOnlyNodes)
            {
                ((RoadNode)node).Road = Road;
            }
        }
    }
}
