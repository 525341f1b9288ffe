/*
 * Selector for a route element path: Activate takes a loosely typed value, ActiveElement is typed,
 * and AvailableElements lists the choices.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IActiveRouteElementPathInternal
    {
        IRouteElementPathInternal Activate(object Value);
        IRouteElementPathInternal ActiveElement { get; }
        IRouteElementPathsInternal AvailableElements { get; }
    }
}
