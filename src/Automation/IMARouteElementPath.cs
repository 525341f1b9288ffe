/*
 * Read-only route element path with length, name and path type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARouteElementPath
    {
        double Length { get; }
        string Name { get; }
        RouteElementPathTypesInternal Type { get; }
    }
}
