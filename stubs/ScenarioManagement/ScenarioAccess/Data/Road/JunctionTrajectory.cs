// Stand-in for the host's road data model: the path through a junction from one of its connection points to another.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionTrajectory : ITrajectory, IOwnedElement
    {
        public JunctionTrajectory(Junction owner, JunctionConnectionPoint start, JunctionConnectionPoint end)
        {
            Junction = owner;
            StartConnectionPoint = start;
            EndConnectionPoint = end;
        }

        public Junction Junction { get; }

        public RoadNetworkElement Owner
        {
            get { return Junction; }
        }

        public IConnectionPoint StartConnectionPoint { get; }

        public IConnectionPoint EndConnectionPoint { get; }

        /// <summary>
        /// Named after the junction and the 1-based numbers of its start and end connection points.
        /// </summary>
        public string Name
        {
            get
            {
                int start = Junction.JunctionConnectionPoints.IndexOf((IJunctionConnectionPointExtended)StartConnectionPoint) + 1;
                int end = Junction.JunctionConnectionPoints.IndexOf((IJunctionConnectionPointExtended)EndConnectionPoint) + 1;
                return Junction.Name + " " + start + "-" + end;
            }
        }

        /// <summary>
        /// The straight distance between the two connection points.
        /// </summary>
        public double Length
        {
            get
            {
                Position start = StartConnectionPoint.AbsolutePositionExtended;
                Position end = EndConnectionPoint.AbsolutePositionExtended;
                return Math.Sqrt(Math.Pow(end.ReadOnlyX - start.ReadOnlyX, 2) + Math.Pow(end.ReadOnlyY - start.ReadOnlyY, 2));
            }
        }
    }
}
