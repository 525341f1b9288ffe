/*
 * Read-only route element giving its direction, name, active path and the name of its road.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARouteElement
    {
        RouteDirectionTypeInternal Direction { get; }
        string Name { get; }
        IMAActiveRouteElementPath Path { get; }
        string RoadName { get; }
    }
}
