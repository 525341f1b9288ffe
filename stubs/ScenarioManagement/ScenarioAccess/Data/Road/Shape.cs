// Stand-in for the host's road data model: a shape of a road or junction: a line of nodes whose shape object gives it its kind.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class Shape : Element, IShape
    {
        public const double NodeSpacing = 10.0;

        private readonly ObservableCollection<INode> nodes = new ObservableCollection<INode>();
        private string name;
        private string description;
        private int id;
        private ShapeObjectBase shapeObject;
        private RoadNetworkElement owner;

        /// <summary>
        /// A new shape is a line of two nodes, NodeSpacing apart.
        /// </summary>
        protected Shape()
        {
            ReadOnlyNodes = new ReadOnlyObservableCollectionWithPublicEvents<INode>(nodes);
            shapeObject = new FreeLineObject(this);
            nodes.Add(CreateNode(0.0, 0.0));
            nodes.Add(CreateNode(NodeSpacing, 0.0));
        }

        /// <summary>
        /// The kind of element the shape is made for.
        /// </summary>
        public abstract RoadNetworkTypes Type { get; }

        public RoadNetworkElement Owner
        {
            get
            {
                return owner;
            }
            internal set
            {
                owner = value;
                OnOwnerChanged();
            }
        }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }

        /// <summary>
        /// An ID another shape of the same owner has is not taken.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                if (owner != null && owner.ReadOnlyShapeList.Any(shape => shape != this && shape.ID == value))
                {
                    return;
                }
                Set(ref id, value);
            }
        }

        public ShapeObjectBase ShapeObject
        {
            get { return shapeObject; }
        }

        public ReadOnlyObservableCollectionWithPublicEvents<INode> ReadOnlyNodes { get; }

        /// <summary>
        /// Replaces the shape object by a new one of the given kind; name, ID and nodes stay.
        /// </summary>
        public void ChangeShapeObjectType(ShapeObjectTypes type)
        {
            ShapeObjectBase newObject = ShapeObjectBase.Create(type, this);
            if (newObject.Type == shapeObject.Type)
            {
                return;
            }
            shapeObject = newObject;
            OnPropertyChanged(nameof(ShapeObject));
        }

        /// <summary>
        /// Appends a node NodeSpacing beyond the last one, in the direction of the last two.
        /// </summary>
        public INode AddNode()
        {
            INode node = CreateNodeAfter(nodes.Count - 1);
            nodes.Add(node);
            return node;
        }

        /// <summary>
        /// Inserts a node halfway between the node at index and the next one (beyond it at the end).
        /// </summary>
        public INode InsertAfter(int index)
        {
            if (index < 0 || index >= nodes.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            INode node = CreateNodeAfter(index);
            nodes.Insert(index + 1, node);
            return node;
        }

        /// <summary>
        /// Removes the node and returns it; null where there is no such node or the shape would keep
        /// fewer than two nodes.
        /// </summary>
        public INode DeleteNode(int index)
        {
            if (index < 0 || index >= nodes.Count || nodes.Count <= 2)
            {
                return null;
            }
            INode node = nodes[index];
            nodes.RemoveAt(index);
            return node;
        }

        public INode DeleteNode(INode node)
        {
            int index = nodes.IndexOf(node);
            return index < 0 ? null : DeleteNode(index);
        }

        /// <summary>
        /// Replaces all nodes by nodes at the given relative positions (at least two).
        /// </summary>
        public void SetNodes(IList<Point> relativePositions)
        {
            if (relativePositions == null || relativePositions.Count < 2)
            {
                throw new ArgumentException("A shape needs at least two nodes.", nameof(relativePositions));
            }
            nodes.Clear();
            foreach (Point point in relativePositions)
            {
                nodes.Add(CreateNode(point.X, point.Y));
            }
        }

        /// <summary>
        /// Moves every node by the same distance.
        /// </summary>
        protected void MoveNodes(double dx, double dy)
        {
            foreach (INode node in nodes)
            {
                node.RelativePosition.X += dx;
                node.RelativePosition.Y += dy;
            }
        }

        protected void ReplaceNode(INode oldNode, INode newNode)
        {
            int index = nodes.IndexOf(oldNode);
            if (index < 0)
            {
                throw new ArgumentException("The node is not a node of this shape.", nameof(oldNode));
            }
            newNode.RelativePosition.X = oldNode.RelativePosition.X;
            newNode.RelativePosition.Y = oldNode.RelativePosition.Y;
            nodes[index] = newNode;
        }

        protected abstract INode CreateNode(double x, double y);

        protected virtual void OnOwnerChanged()
        {
        }

        private INode CreateNodeAfter(int index)
        {
            IPoint at = nodes[index].RelativePosition;
            if (index + 1 < nodes.Count)
            {
                IPoint next = nodes[index + 1].RelativePosition;
                return CreateNode((at.X + next.X) / 2.0, (at.Y + next.Y) / 2.0);
            }
            double dx = NodeSpacing;
            double dy = 0.0;
            if (index > 0)
            {
                IPoint before = nodes[index - 1].RelativePosition;
                double length = Math.Sqrt((at.X - before.X) * (at.X - before.X) + (at.Y - before.Y) * (at.Y - before.Y));
                if (length > 0.0)
                {
                    dx = (at.X - before.X) / length * NodeSpacing;
                    dy = (at.Y - before.Y) / length * NodeSpacing;
                }
            }
            return CreateNode(at.X + dx, at.Y + dy);
        }
    }
}
