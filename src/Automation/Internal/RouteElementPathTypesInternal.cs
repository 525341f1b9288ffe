/*
 * Two route element path types, explicit or road, with explicit as zero.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum RouteElementPathTypesInternal
    {
        pathTypeExplicit,
        pathTypeRoad
    }
}
