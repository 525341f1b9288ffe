// Stand-in for the host's road data model: the kind of a V2X lane.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum V2XLaneAttributeType
    {
        vehicle,
        crosswalk,
        bikeLane,
        sidewalk,
        median,
        striping,
        trackedVehicle,
        parking
    }
}
