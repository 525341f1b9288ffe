// Stand-in for the host's road data model: a shape of a junction; its nodes are placed relative to the junction's reference point.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionShape : Shape
    {
        public override RoadNetworkTypes Type
        {
            get { return RoadNetworkTypes.Junction; }
        }

        public Junction Junction
        {
            get { return Owner as Junction; }
        }

        /// <summary>
        /// The shape's place is its first node; moving it moves every node. X and Y are world
        /// coordinates, RelativeX and RelativeY are relative to the junction's reference point.
        /// </summary>
        public double X
        {
            get
            {
                return ReadOnlyNodes[0].AbsolutePosition.ReadOnlyX;
            }
            set
            {
                MoveTo(value, Y);
                OnPropertyChanged(nameof(X));
            }
        }

        public double Y
        {
            get
            {
                return ReadOnlyNodes[0].AbsolutePosition.ReadOnlyY;
            }
            set
            {
                MoveTo(X, value);
                OnPropertyChanged(nameof(Y));
            }
        }

        public double RelativeX
        {
            get
            {
                return ReadOnlyNodes[0].RelativePosition.X;
            }
            set
            {
                MoveNodes(value - RelativeX, 0.0);
                OnPropertyChanged(nameof(RelativeX));
            }
        }

        public double RelativeY
        {
            get
            {
                return ReadOnlyNodes[0].RelativePosition.Y;
            }
            set
            {
                MoveNodes(0.0, value - RelativeY);
                OnPropertyChanged(nameof(RelativeY));
            }
        }

        /// <summary>
        /// Replaces the node by one of the given section type at the same place.
        /// </summary>
        public void ChangeNodeType(INode node, JunctionSectionTypes type)
        {
            JunctionNode junctionNode = node as JunctionNode;
            if (junctionNode == null || !ReadOnlyNodes.Contains(node))
            {
                throw new ArgumentException("The node is not a node of this shape.", nameof(node));
            }
            if (junctionNode.SectionType == type)
            {
                return;
            }
            Point place = new Point(node.RelativePosition.X, node.RelativePosition.Y);
            JunctionNode newNode = type == JunctionSectionTypes.Spline ? new JunctionNodeSpline(Junction, place) : new JunctionNode(Junction, place);
            ReplaceNode(node, newNode);
        }

        protected override INode CreateNode(double x, double y)
        {
            return new JunctionNode(Junction, new Point(x, y));
        }

        protected override void OnOwnerChanged()
        {
            foreach (INode node in ReadOnlyNodes)
            {
                ((JunctionNode)node).Junction = Junction;
            }
        }

        private void MoveTo(double x, double y)
        {
            Position target = new Position(x, y);
            Position relative = Junction == null ? target : Junction.ReferencePosition.ToRelative(target);
            MoveNodes(relative.X - RelativeX, relative.Y - RelativeY);
        }
    }
}
