// Stand-in for the host's road data model: a link from a lane to the lane it leads to (successor) or
// comes from (predecessor), with the maneuvers allowed along it.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LaneLink : LaneDataObject, ILaneLink
    {
        private AllowedManeuverType allowedManeuver;

        public LaneLink(IBasicLane targetLane, AllowedManeuverType allowedManeuver)
        {
            TargetLane = targetLane;
            this.allowedManeuver = allowedManeuver & AllowedManeuverType.All;
        }

        public IBasicLane TargetLane { get; }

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
