/*
 * One route element, exposing a read-only name, road name, direction and active path.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRouteElementInternal
    {
        RouteDirectionTypeInternal Direction { get; }
        string Name { get; }
        IActiveRouteElementPathInternal Path { get; }
        string RoadName { get; }
    }
}
