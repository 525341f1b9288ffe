// Stand-in for the host's road data model: one section of a route, from the connection point where it enters a road or junction to the one where it leaves it.
using System;
using System.Collections.ObjectModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RouteSection
    {
        private ICheckedTrajectory path;

        public RouteSection(IConnectionPoint startConnectionPoint, IConnectionPoint endConnectionPoint)
        {
            StartConnectionPoint = startConnectionPoint;
            EndConnectionPoint = endConnectionPoint;
        }

        public IConnectionPoint StartConnectionPoint { get; }

        public IConnectionPoint EndConnectionPoint { get; }

        /// <summary>
        /// The paths the section may take: through a junction, its paths from the start to the end
        /// connection point; along a road, none.
        /// </summary>
        public ReadOnlyCollection<ICheckedTrajectory> ReadOnlyTrajectories
        {
            get
            {
                if (EndConnectionPoint.Owner is Junction junction)
                {
                    return junction.GetPaths(StartConnectionPoint, EndConnectionPoint);
                }
                return new ReadOnlyCollection<ICheckedTrajectory>(Array.Empty<ICheckedTrajectory>());
            }
        }

        /// <summary>
        /// The explicit path of the section, or null for the default one; a path that is not one of
        /// ReadOnlyTrajectories is not taken.
        /// </summary>
        public ICheckedTrajectory Path
        {
            get
            {
                return path;
            }
            set
            {
                if (value == null || ReadOnlyTrajectories.Contains(value))
                {
                    path = value;
                }
            }
        }

        /// <summary>
        /// Along a road its length; through a junction the length of the path taken, or the
        /// straight distance between the two connection points.
        /// </summary>
        public double Length
        {
            get
            {
                if (StartConnectionPoint.Owner is Road road)
                {
                    return road.Length;
                }
                if (path != null)
                {
                    return path.Trajectory.Length;
                }
                Position start = StartConnectionPoint.AbsolutePositionExtended;
                Position end = EndConnectionPoint.AbsolutePositionExtended;
                return Math.Sqrt(Math.Pow(end.ReadOnlyX - start.ReadOnlyX, 2) + Math.Pow(end.ReadOnlyY - start.ReadOnlyY, 2));
            }
        }

        /// <summary>
        /// Entering a road at its start drives along it (the right-hand side), entering at its end
        /// drives against it (the left-hand side); a junction has no side.
        /// </summary>
        public DrivingDirectionTypes DrivingDirectionOfRouteSectionWithoutTrajectory
        {
            get
            {
                if (StartConnectionPoint is RoadConnectionPoint entry)
                {
                    return entry.IsStart ? DrivingDirectionTypes.RightHandTraffic : DrivingDirectionTypes.LeftHandTraffic;
                }
                return DrivingDirectionTypes.RightAndLeftHandTraffic;
            }
        }

        /// <summary>
        /// Whether the section is driven along a road (rather than through a junction).
        /// </summary>
        public bool IsRoadSection
        {
            get { return StartConnectionPoint is RoadConnectionPoint; }
        }
    }
}
