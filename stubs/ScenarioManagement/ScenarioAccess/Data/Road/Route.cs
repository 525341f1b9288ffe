// Stand-in for the host's road data model: a route through the network, as a chain of road and junction sections that follow the connections.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Route : Element
    {
        private readonly ObservableCollection<RouteSection> sections = new ObservableCollection<RouteSection>();
        private string name = "Route";
        private bool isClosed;

        public Route()
        {
            SectionsReadOnlyList = new ReadOnlyObservableCollectionWithPublicEvents<RouteSection>(sections);
        }

        /// <summary>
        /// The network the route belongs to; an empty route may start on any of its roads.
        /// </summary>
        public RoadNetwork Network { get; set; }

        /// <summary>
        /// An empty name, or one another route of the same network has, is not taken; the route keeps
        /// its old name.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value) && (Network == null || !Network.Routes.Any(route => route != this && route.Name == value)))
                {
                    Set(ref name, value);
                }
            }
        }

        public ReadOnlyObservableCollectionWithPublicEvents<RouteSection> SectionsReadOnlyList { get; }

        /// <summary>
        /// The connection points where the route may enter its next road: the counterpart of the
        /// last section's end, or, where that is a junction, the roads connected to the junction's
        /// other connection points. An empty route may enter any road of its network at either end;
        /// a closed route has none.
        /// </summary>
        public ReadOnlyCollection<RoadConnectionPoint> PossibleNextRoads
        {
            get
            {
                if (isClosed)
                {
                    return new ReadOnlyCollection<RoadConnectionPoint>(new List<RoadConnectionPoint>());
                }
                return new ReadOnlyCollection<RoadConnectionPoint>(Successors().Select(successor => successor.Entry).Distinct().ToList());
            }
        }

        /// <summary>
        /// Whether the last section leads back to the start of the first one.
        /// </summary>
        public bool IsCloseable
        {
            get { return sections.Count > 0 && Successors().Any(successor => successor.Entry == sections[0].StartConnectionPoint); }
        }

        /// <summary>
        /// Closing is refused (the flag stays false) where the route is not closeable.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return isClosed;
            }
            set
            {
                Set(ref isClosed, value && IsCloseable);
            }
        }

        /// <summary>
        /// Each section stays within one road or junction and ends where the next one starts (at
        /// its counterpart); a closed route also leads back to its start.
        /// </summary>
        public bool IsValid
        {
            get
            {
                for (int i = 0; i < sections.Count; i++)
                {
                    if (sections[i].StartConnectionPoint.Owner != sections[i].EndConnectionPoint.Owner)
                    {
                        return false;
                    }
                    if (i + 1 < sections.Count && sections[i].EndConnectionPoint.CounterPart != sections[i + 1].StartConnectionPoint)
                    {
                        return false;
                    }
                }
                return !isClosed || IsCloseable;
            }
        }

        /// <summary>
        /// The side the road sections drive on, where they all agree.
        /// </summary>
        public DrivingDirectionTypes DrivingDirectionOfRoute
        {
            get
            {
                DrivingDirectionTypes[] directions = sections.Where(section => section.IsRoadSection)
                    .Select(section => section.DrivingDirectionOfRouteSectionWithoutTrajectory)
                    .Distinct()
                    .ToArray();
                return directions.Length == 1 ? directions[0] : DrivingDirectionTypes.RightAndLeftHandTraffic;
            }
        }

        /// <summary>
        /// Appends the road entered at the connection point, with the junction section before it
        /// where the way leads through a junction; false where the point cannot follow the last
        /// section, or the route is closed.
        /// </summary>
        public bool Add(RoadConnectionPoint entry)
        {
            if (entry == null || isClosed)
            {
                return false;
            }
            Successor successor = Successors().FirstOrDefault(candidate => candidate.Entry == entry);
            if (successor == null)
            {
                return false;
            }
            if (successor.JunctionEntry != null)
            {
                sections.Add(new RouteSection(successor.JunctionEntry, successor.JunctionExit));
            }
            sections.Add(new RouteSection(entry, entry.IsStart ? entry.Road.EndConnectionPoint : entry.Road.StartConnectionPoint));
            return true;
        }

        /// <summary>
        /// Removes the section and the ones after it, and a junction section left at the end; the
        /// route is open afterwards.
        /// </summary>
        public bool Delete(RouteSection section)
        {
            int index = sections.IndexOf(section);
            if (index < 0)
            {
                return false;
            }
            for (int i = sections.Count - 1; i >= index; i--)
            {
                sections.RemoveAt(i);
            }
            while (sections.Count > 0 && !sections[sections.Count - 1].IsRoadSection)
            {
                sections.RemoveAt(sections.Count - 1);
            }
            IsClosed = false;
            return true;
        }

        private IEnumerable<Successor> Successors()
        {
            if (sections.Count == 0)
            {
                if (Network == null)
                {
                    yield break;
                }
                foreach (Road road in Network.Elements.OfType<Road>())
                {
                    yield return new Successor(road.StartConnectionPoint, null, null);
                    yield return new Successor(road.EndConnectionPoint, null, null);
                }
                yield break;
            }
            IConnectionPoint next = sections[sections.Count - 1].EndConnectionPoint.CounterPart;
            if (next is RoadConnectionPoint roadEntry)
            {
                yield return new Successor(roadEntry, null, null);
            }
            else if (next is JunctionConnectionPoint junctionEntry)
            {
                foreach (IJunctionConnectionPointExtended junctionExit in junctionEntry.Junction.JunctionConnectionPoints)
                {
                    if (junctionExit != junctionEntry && junctionExit.CounterPart is RoadConnectionPoint entry)
                    {
                        yield return new Successor(entry, junctionEntry, junctionExit);
                    }
                }
            }
        }

        private sealed class Successor
        {
            public Successor(RoadConnectionPoint entry, IConnectionPoint junctionEntry, IConnectionPoint junctionExit)
            {
                Entry = entry;
                JunctionEntry = junctionEntry;
                JunctionExit = junctionExit;
            }

            public RoadConnectionPoint Entry { get; }

            public IConnectionPoint JunctionEntry { get; }

            public IConnectionPoint JunctionExit { get; }
        }
    }
}
