/*
 * Two element kinds of a road network: road and junction.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum RoadNetworkElementTypesInternal
    {
        Road,
        Junction
    }
}
