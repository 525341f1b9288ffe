// Stand-in for the host's road data model: the road network with its roads, junctions, routes and user signals.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadNetwork : Element, IRoadNetwork
    {
        private string name;
        private string author;
        private string description;
        private TrafficTypes trafficType = TrafficTypes.RHT;
        private InterpolationTypes heightInterpolation = InterpolationTypes.CubicPolynomial;
        private LineInterpretationTypes lineInterpretation = LineInterpretationTypes.Band;
        private LineCurvatureLinkTypes lineCurvatureLink = LineCurvatureLinkTypes.Lx;
        private string countryCode = string.Empty;
        private int regionID;

        /// <summary>
        /// A new network holds one road.
        /// </summary>
        public RoadNetwork() : this(new Road { Name = "Road 1" })
        {
        }

        public RoadNetwork(Road road)
        {
            if (road == null)
            {
                throw new ArgumentNullException(nameof(road));
            }
            CreationDate = DateTime.Now;
            Roads = new ObservableCollectionWithAtLeastOneItem<Road>();
            Junctions = new ObservableCollectionWithUniqueItemNames<Junction>();
            Routes = new ObservableCollectionWithAtLeastOneItem<Route>();
            UserSignals = new UserSignalList();
            Roads.CollectionChanged += ElementsChanged;
            Junctions.CollectionChanged += ElementsChanged;
            Routes.CollectionChanged += RoutesChanged;
            Roads.Add(road);
        }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        public string Author
        {
            get { return author; }
            set { Set(ref author, value); }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }

        public DateTime CreationDate { get; }

        public TrafficTypes TrafficType
        {
            get { return trafficType; }
            set { Set(ref trafficType, value); }
        }

        public InterpolationTypes HeightInterpolation
        {
            get { return heightInterpolation; }
            set { Set(ref heightInterpolation, value); }
        }

        /// <summary>
        /// Applies to every road of the network.
        /// </summary>
        public LineInterpretationTypes LineInterpretation
        {
            get
            {
                return lineInterpretation;
            }
            set
            {
                if (Set(ref lineInterpretation, value))
                {
                    foreach (Road road in Roads)
                    {
                        road.LineInterpretation = value;
                    }
                }
            }
        }

        public LineCurvatureLinkTypes LineCurvatureLink
        {
            get { return lineCurvatureLink; }
            set { Set(ref lineCurvatureLink, value); }
        }

        public string CountryCode
        {
            get { return countryCode; }
            set { Set(ref countryCode, value); }
        }

        public int RegionID
        {
            get { return regionID; }
            set { Set(ref regionID, value); }
        }

        public ObservableCollectionWithAtLeastOneItem<Road> Roads { get; }

        public ObservableCollectionWithUniqueItemNames<Junction> Junctions { get; }

        public ObservableCollectionWithAtLeastOneItem<Route> Routes { get; }

        public UserSignalList UserSignals { get; }

        /// <summary>
        /// The roads and junctions.
        /// </summary>
        public IEnumerable<RoadNetworkElement> Elements
        {
            get { return Roads.Cast<RoadNetworkElement>().Concat(Junctions); }
        }

        /// <summary>
        /// Splits the road at s: the road keeps [0, s], a new road placed right after it takes
        /// [s + offset, end] (offset is the piece cut out between them, 0 for none) together with
        /// the road's end connection.
        /// </summary>
        public bool SeperateRoadAt(Road road, double s, double offset)
        {
            double tolerance = DefaultValue.Instance.GeneralSettings.MinimalDoubleValue;
            if (road == null || !Roads.Contains(road) || !(offset >= 0.0) || !(s > tolerance) || !(s + offset < road.Length - tolerance))
            {
                return false;
            }
            Pose tailStart = road.PoseAt(s + offset);
            List<Segment> moved = road.Segments.CutAt(s + offset);
            if (offset > tolerance)
            {
                road.Segments.CutAt(s);
            }

            Road tail = new Road
            {
                Name = NewRoadName(),
                Author = road.Author,
                Description = road.Description,
                LineInterpretation = road.LineInterpretation
            };
            tail.SetLanes(road.DirectLanes, road.OncomingLanes);
            tail.Heights[0].H = road.RoadStartParameter.Z;
            tail.Segments.Append(moved);
            tail.Segments.RemoveAt(0);
            tail.Segments.SetStart(tailStart);

            IConnectionPoint partner = road.EndConnectionPoint.CounterPart;
            if (partner != null)
            {
                road.EndConnectionPoint.Disconnect();
                tail.EndConnectionPoint.ConnectInPlace(partner);
            }
            Roads.Insert(Roads.IndexOf(road) + 1, tail);
            return true;
        }

        /// <summary>
        /// Removes the given length from the road's start; the rest keeps its place. A connection
        /// at the start is released.
        /// </summary>
        public bool RemoveLengthFromStart(Road road, double length)
        {
            if (!CanTrim(road, length))
            {
                return false;
            }
            road.StartConnectionPoint.Disconnect();
            road.Segments.CutBefore(length);
            return true;
        }

        /// <summary>
        /// Removes the given length from the road's end. A connection at the end is released.
        /// </summary>
        public bool RemoveLengthFromEnd(Road road, double length)
        {
            if (!CanTrim(road, length))
            {
                return false;
            }
            road.EndConnectionPoint.Disconnect();
            road.Segments.CutAt(road.Length - length);
            return true;
        }

        private bool CanTrim(Road road, double length)
        {
            double tolerance = DefaultValue.Instance.GeneralSettings.MinimalDoubleValue;
            return road != null && Roads.Contains(road) && length > tolerance && length < road.Length - tolerance;
        }

        private string NewRoadName()
        {
            int number = Roads.Count + 1;
            while (Elements.Any(element => element.Name == "Road " + number))
            {
                number++;
            }
            return "Road " + number;
        }

        private void ElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RoadNetworkElement element in e.OldItems)
                {
                    if (!Elements.Contains(element))
                    {
                        element.Network = null;
                        foreach (IConnectionPoint point in element.ConnectionPointsExtended)
                        {
                            point.Disconnect();
                        }
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (RoadNetworkElement element in e.NewItems)
                {
                    element.Network = this;
                    if (element is Road road)
                    {
                        road.LineInterpretation = lineInterpretation;
                    }
                }
            }
        }
    }
}
