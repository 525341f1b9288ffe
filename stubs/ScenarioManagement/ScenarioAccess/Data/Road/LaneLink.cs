// Stand-in for the host's road data model: a link from a lane to the lane it leads to (successor) or
// comes from (predecessor), with the maneuvers allowed along it.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LaneLink : LaneDataObject, ILaneLink
    {
        private AllowedManeuverType allowedManeuver;

        public LaneLink(IBasicLane sourceLane, IBasicLane targetLane, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver)
        {
            SourceLane = sourceLane;
            TargetLane = targetLane;
            ConnectionPoint = connectionPoint;
            this.allowedManeuver = allowedManeuver & AllowedManeuverType.All;
        }

        public IBasicLane SourceLane { get; }

        public IBasicLane TargetLane { get; }

        /// <summary>
        /// The connection point the link crosses; null for a link inside the road.
        /// </summary>
        public RoadConnectionPoint ConnectionPoint { get; }

        public AllowedManeuverType AllowedManeuver
        {
            get { return allowedManeuver; }
            set { Set(ref allowedManeuver, value & AllowedManeuverType.All); }
        }

        /// <summary>
        /// Adds the given maneuvers; false if none is given.
        /// </summary>
        public bool AddAllowedManeuver(AllowedManeuverType maneuver)
        {
            maneuver &= AllowedManeuverType.All;
            if (maneuver == AllowedManeuverType.None)
            {
                return false;
            }

            AllowedManeuver = allowedManeuver | maneuver;
            return true;
        }

        /// <summary>
        /// Removes the given maneuvers; false if none of them was allowed.
        /// </summary>
        public bool RemoveAllowedManeuver(AllowedManeuverType maneuver)
        {
            maneuver &= AllowedManeuverType.All;
            if ((allowedManeuver & maneuver) == AllowedManeuverType.None)
            {
                return false;
            }

            AllowedManeuver = allowedManeuver & ~maneuver;
            return true;
        }
    }
}
