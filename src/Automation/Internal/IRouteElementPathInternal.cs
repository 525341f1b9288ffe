/*
 * Read-only route element path with a length, a name and a type, explicit or road.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRouteElementPathInternal
    {
        double Length { get; }
        string Name { get; }
        RouteElementPathTypesInternal Type { get; }
    }
}
