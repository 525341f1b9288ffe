/*
 * Enumerates eight V2X lane attribute values, vehicle through parking, numbered zero to seven in
 * declared order.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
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
