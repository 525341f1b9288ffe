/*
 * Memberless type, exposed read-only as the road network's V2X property.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadNetworkV2XPropertiesInternal
    {
    }
}
