// Stand-in for the host's road data model: a link from a lane to a lane it leads to or comes from.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ILaneLink
    {
        IBasicLane TargetLane { get; }

        AllowedManeuverType AllowedManeuver { get; set; }

        bool AddAllowedManeuver(AllowedManeuverType allowedManeuver);

        bool RemoveAllowedManeuver(AllowedManeuverType allowedManeuver);
    }
}
