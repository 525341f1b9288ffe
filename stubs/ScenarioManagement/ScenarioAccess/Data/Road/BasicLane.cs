// Stand-in for the host's road data model: what lanes and center lanes have in common, among it the
// links to the lanes before (predecessors) and after (successors) them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class BasicLane : LaneDataObject, IBasicLane
    {
        private readonly ObservableCollection<ILaneLink> predecessorLaneLinks = new ObservableCollection<ILaneLink>();
        private readonly ObservableCollection<ILaneLink> successorLaneLinks = new ObservableCollection<ILaneLink>();
        private int laneIndex;
        private double width;
        private bool isDrivable = true;

        protected BasicLane(double width)
        {
            this.width = width;
            ReadOnlyPredecessorLaneLinks = new ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>(predecessorLaneLinks);
            ReadOnlySuccessorLaneLinks = new ReadOnlyObservableCollectionWithPublicEvents<ILaneLink>(successorLaneLinks);
        }

        public int LaneIndex
        {
            get { return laneIndex; }
            internal set { Set(ref laneIndex, value); }
        }

        /// <summary>
        /// A negative width is refused.
        /// </summary>
        public double Width
        {
            get { return width; }
            set { Set(ref width, value, value >= 0); }
        }

        public bool IsDrivable
        {
            get { return isDrivable; }
            set { Set(ref isDrivable, value); }
        }

        public bool IsPreferredDirect
        {
            get { return Owner != null && Owner.PreferredDirectLaneIndex == LaneIndex; }
        }

        public bool IsPreferredOncoming
        {
            get { return Owner != null && Owner.PreferredOncomingLaneIndex == LaneIndex; }
        }

        public LaneSection Owner { get; internal set; }

        public IV2XLaneProperties V2XLaneProperties { get; } = new V2XLaneProperties();

        public ReadOnlyObservableCollection<ILaneLink> ReadOnlyPredecessorLaneLinks { get; }

        public ReadOnlyObservableCollection<ILaneLink> ReadOnlySuccessorLaneLinks { get; }

        /// <summary>
        /// Links this lane to the lane with the index in the section before it: the previous section of
        /// the road, or, given a connection point, the section of the road connected there. False where
        /// there is no such lane or the link exists already.
        /// </summary>
        public bool AddPredecessorLaneLink(int laneIndex, bool bidirectional, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver)
        {
            return AddLaneLink(false, laneIndex, bidirectional, connectionPoint, allowedManeuver);
        }

        /// <summary>
        /// Links this lane to the lane with the index in the section after it: the next section of the
        /// road, or, given a connection point, the section of the road connected there.
        /// </summary>
        public bool AddSuccessorLaneLink(int laneIndex, bool bidirectional, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver)
        {
            return AddLaneLink(true, laneIndex, bidirectional, connectionPoint, allowedManeuver);
        }

        public bool RemovePredecessorLaneLink(ILaneLink laneLink, bool bidirectional)
        {
            return RemoveLaneLink(false, laneLink, bidirectional);
        }

        public bool RemoveSuccessorLaneLink(ILaneLink laneLink, bool bidirectional)
        {
            return RemoveLaneLink(true, laneLink, bidirectional);
        }

        public void RemoveAllPredecessorLaneLinks(bool bidirectional)
        {
            foreach (ILaneLink link in new List<ILaneLink>(predecessorLaneLinks))
            {
                RemoveLaneLink(false, link, bidirectional);
            }
        }

        public void RemoveAllSuccessorLaneLinks(bool bidirectional)
        {
            foreach (ILaneLink link in new List<ILaneLink>(successorLaneLinks))
            {
                RemoveLaneLink(true, link, bidirectional);
            }
        }

        public void RemoveAllLaneLinks(bool bidirectional)
        {
            RemoveAllPredecessorLaneLinks(bidirectional);
            RemoveAllSuccessorLaneLinks(bidirectional);
        }

        private ObservableCollection<ILaneLink> Links(bool successor)
        {
            return successor ? successorLaneLinks : predecessorLaneLinks;
        }

        private static ILaneLink FindLink(ObservableCollection<ILaneLink> links, IBasicLane target)
        {
            foreach (ILaneLink link in links)
            {
                if (link.TargetLane == target)
                {
                    return link;
                }
            }

            return null;
        }

        private bool AddLaneLink(bool successor, int targetIndex, bool bidirectional, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver)
        {
            LaneSection section = connectionPoint == null ? NeighbourSection(successor) : SectionAt(connectionPoint);
            BasicLane target = section?.GetLane(targetIndex) as BasicLane;
            if (target == null || target == this || FindLink(Links(successor), target) != null)
            {
                return false;
            }

            Links(successor).Add(new LaneLink(target, allowedManeuver));
            if (bidirectional && FindLink(target.Links(!successor), this) == null)
            {
                target.Links(!successor).Add(new LaneLink(this, allowedManeuver));
            }

            return true;
        }

        private bool RemoveLaneLink(bool successor, ILaneLink laneLink, bool bidirectional)
        {
            if (laneLink == null || !Links(successor).Remove(laneLink))
            {
                return false;
            }

            if (bidirectional && laneLink.TargetLane is BasicLane target)
            {
                ILaneLink back = FindLink(target.Links(!successor), this);
                if (back != null)
                {
                    target.Links(!successor).Remove(back);
                }
            }

            return true;
        }

        /// <summary>
        /// The section of the road connected at the connection point of this lane's road where it meets
        /// it: its first section at that road's start, its last one at its end.
        /// </summary>
        private LaneSection SectionAt(RoadConnectionPoint connectionPoint)
        {
            if (Owner == null || connectionPoint.Owner != Owner.Owner || !(connectionPoint.CounterPart is RoadConnectionPoint other))
            {
                return null;
            }

            LaneSectionHandler sections = other.Road.LaneSections;
            return other.IsStart ? sections[0] : sections[sections.Count - 2];
        }

        /// <summary>
        /// The section before or after this lane's section on the same road; the end mark is none.
        /// </summary>
        private LaneSection NeighbourSection(bool successor)
        {
            if (Owner == null)
            {
                return null;
            }

            if (successor)
            {
                LaneSection next = Owner.Next;
                return next != null && next.Next != null ? next : null;
            }

            return Owner.Previous;
        }
    }
}
