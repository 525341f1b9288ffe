/*
 * Route directions in two naming styles: prefixed right, left and both, then direct, oncoming and
 * center.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum RouteDirectionTypeInternal
    {
        routeDirectionTypeRight,
        routeDirectionTypeLeft,
        routeDirectionTypeRightAndLeft,
        Direct,
        Oncoming,
        Center
    }
}
