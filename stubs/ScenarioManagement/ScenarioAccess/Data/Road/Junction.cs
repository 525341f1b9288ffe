// Stand-in for the host's road data model: a junction of the network, with its connection points placed relative to its reference point.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Junction : RoadNetworkElement
    {
        /// <summary>
        /// How far a new connection point lies from the reference point.
        /// </summary>
        public const double ArmLength = 10.0;

        private readonly JunctionPosition referencePoint = new JunctionPosition();
        private readonly ObservableCollection<IJunctionConnectionPointExtended> junctionConnectionPoints = new ObservableCollection<IJunctionConnectionPointExtended>();
        private readonly ObservableCollection<CheckedTrajectory> paths = new ObservableCollection<CheckedTrajectory>();
        private bool automaticAdaption = true;
        private bool v2XEnabled;
        private double laneWidth = 3.5;

        /// <summary>
        /// A new junction has three connection points, 120 degrees apart.
        /// </summary>
        public Junction()
        {
            Name = "Junction";
            JunctionConnectionPoints = new ReadOnlyObservableCollectionWithPublicEvents<IJunctionConnectionPointExtended>(junctionConnectionPoints);
            referencePoint.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(ReferencePoint));
            for (int i = 0; i < 3; i++)
            {
                CreateNewConnectionPoint();
            }
        }

        public override RoadNetworkTypes RoadNetworkTypes
        {
            get { return RoadNetworkTypes.Junction; }
        }

        public IJunctionPosition ReferencePoint
        {
            get { return referencePoint; }
        }

        internal JunctionPosition ReferencePosition
        {
            get { return referencePoint; }
        }

        public ReadOnlyObservableCollectionWithPublicEvents<IJunctionConnectionPointExtended> JunctionConnectionPoints { get; }

        /// <summary>
        /// The paths whose check fails.
        /// </summary>
        public ReadOnlyCollection<CheckedTrajectory> InvalidPath
        {
            get { return new ReadOnlyCollection<CheckedTrajectory>(paths.Where(path => !path.IsValid).ToList()); }
        }

        public bool AutomaticAdaption
        {
            get { return automaticAdaption; }
            set { Set(ref automaticAdaption, value); }
        }

        public bool V2XEnabled
        {
            get { return v2XEnabled; }
            set { Set(ref v2XEnabled, value); }
        }

        /// <summary>
        /// A width that is not positive is not taken.
        /// </summary>
        public double LaneWidth
        {
            get
            {
                return laneWidth;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref laneWidth, value);
                }
            }
        }

        public IV2XTrafficLightController TrafficLightController { get; } = new V2XTrafficLightController();

        /// <summary>
        /// Adds a connection point in the middle of the widest gap between the existing ones, facing
        /// away from the reference point.
        /// </summary>
        public JunctionConnectionPoint CreateNewConnectionPoint()
        {
            double angle = 0.0;
            if (junctionConnectionPoints.Count > 0)
            {
                double[] angles = junctionConnectionPoints
                    .Select(point => Math.Atan2(point.RelativePosition.Y, point.RelativePosition.X) * 180.0 / Math.PI)
                    .Select(value => value < 0.0 ? value + 360.0 : value)
                    .OrderBy(value => value)
                    .ToArray();
                double widest = -1.0;
                for (int i = 0; i < angles.Length; i++)
                {
                    double next = i + 1 < angles.Length ? angles[i + 1] : angles[0] + 360.0;
                    if (next - angles[i] > widest)
                    {
                        widest = next - angles[i];
                        angle = angles[i] + widest / 2.0;
                    }
                }
            }
            double radians = angle * Math.PI / 180.0;
            JunctionPosition relative = new JunctionPosition(Math.Cos(radians) * ArmLength, Math.Sin(radians) * ArmLength, 0.0, Pose.NormalizeDegrees(angle));
            JunctionConnectionPoint connectionPoint = new JunctionConnectionPoint(this, relative);
            foreach (IJunctionConnectionPointExtended other in junctionConnectionPoints)
            {
                paths.Add(new CheckedTrajectory(new JunctionTrajectory(this, (JunctionConnectionPoint)other, connectionPoint)));
                paths.Add(new CheckedTrajectory(new JunctionTrajectory(this, connectionPoint, (JunctionConnectionPoint)other)));
            }
            junctionConnectionPoints.Add(connectionPoint);
            connectionPointList.Add(connectionPoint);
            return connectionPoint;
        }

        /// <summary>
        /// Disconnects and removes the connection point with its paths; a junction keeps at least
        /// two connection points.
        /// </summary>
        public bool DeleteConnectionPoint(JunctionConnectionPoint connectionPoint)
        {
            if (connectionPoint == null || !junctionConnectionPoints.Contains(connectionPoint) || junctionConnectionPoints.Count <= 2)
            {
                return false;
            }
            connectionPoint.Disconnect();
            foreach (CheckedTrajectory path in paths.Where(path => path.Trajectory.StartConnectionPoint == connectionPoint || path.Trajectory.EndConnectionPoint == connectionPoint).ToList())
            {
                paths.Remove(path);
            }
            junctionConnectionPoints.Remove(connectionPoint);
            connectionPointList.Remove(connectionPoint);
            return true;
        }

        /// <summary>
        /// The paths from one connection point of this junction to another.
        /// </summary>
        public ReadOnlyCollection<ICheckedTrajectory> GetPaths(IConnectionPoint start, IConnectionPoint end)
        {
            return new ReadOnlyCollection<ICheckedTrajectory>(paths
                .Where(path => path.Trajectory.StartConnectionPoint == start && path.Trajectory.EndConnectionPoint == end)
                .Cast<ICheckedTrajectory>()
                .ToList());
        }

        /// <summary>
        /// Puts the reference point at (x, y); the connection points keep their place.
        /// </summary>
        public void MoveReferencePoint(double x, double y)
        {
            Position[] absolute = junctionConnectionPoints.Select(point => point.AbsolutePositionExtended).ToArray();
            referencePoint.X = x;
            referencePoint.Y = y;
            for (int i = 0; i < absolute.Length; i++)
            {
                JunctionPosition relative = referencePoint.ToRelative(absolute[i]);
                junctionConnectionPoints[i].RelativePosition.X = relative.X;
                junctionConnectionPoints[i].RelativePosition.Y = relative.Y;
            }
        }

        /// <summary>
        /// Puts the reference point at the centre of the connection points; false when there are
        /// none.
        /// </summary>
        public bool FindValidReferencePoint()
        {
            if (junctionConnectionPoints.Count == 0)
            {
                return false;
            }
            Position[] absolute = junctionConnectionPoints.Select(point => point.AbsolutePositionExtended).ToArray();
            MoveReferencePoint(absolute.Average(position => position.ReadOnlyX), absolute.Average(position => position.ReadOnlyY));
            return true;
        }

        /// <summary>
        /// Moves the whole junction so that the connection point lies at the target (heading
        /// included).
        /// </summary>
        internal bool MoveSoThatPointLiesAt(JunctionConnectionPoint connectionPoint, Position target)
        {
            Position relative = connectionPoint.RelativePosition;
            double angleZ = Pose.NormalizeDegrees(target.AngleZ - relative.AngleZ);
            double radians = angleZ * Math.PI / 180.0;
            double x = Math.Cos(radians) * relative.X - Math.Sin(radians) * relative.Y;
            double y = Math.Sin(radians) * relative.X + Math.Cos(radians) * relative.Y;
            referencePoint.AngleZ = angleZ;
            referencePoint.X = target.ReadOnlyX - x;
            referencePoint.Y = target.ReadOnlyY - y;
            referencePoint.Z = target.Z - relative.Z;
            return true;
        }

        /// <summary>
        /// Each connected connection point takes over from its counterpart.
        /// </summary>
        public void ExplicitAdaptJunctionProperties()
        {
            foreach (IJunctionConnectionPointExtended connectionPoint in junctionConnectionPoints)
            {
                if (connectionPoint.CounterPart != null)
                {
                    connectionPoint.AdaptFromCounterpart();
                }
            }
        }

        /// <summary>
        /// Rebuilds the paths: one for each ordered pair of connection points.
        /// </summary>
        public override void ResetLaneLinksToDefault()
        {
            paths.Clear();
            foreach (JunctionConnectionPoint start in junctionConnectionPoints)
            {
                foreach (JunctionConnectionPoint end in junctionConnectionPoints)
                {
                    if (start != end)
                    {
                        paths.Add(new CheckedTrajectory(new JunctionTrajectory(this, start, end)));
                    }
                }
            }
        }
    }
}
