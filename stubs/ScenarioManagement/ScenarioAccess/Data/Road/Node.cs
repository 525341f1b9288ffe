// Stand-in for the host's road data model: a node of a shape, placed relative to the shape's owner.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class Node : Element, INode
    {
        protected Node(Point relativePosition)
        {
            RelativePosition = relativePosition ?? new Point();
        }

        public Point RelativePosition { get; }

        IPoint INode.RelativePosition
        {
            get { return RelativePosition; }
        }

        /// <summary>
        /// The node's place in world coordinates.
        /// </summary>
        public abstract Position AbsolutePosition { get; }
    }
}
