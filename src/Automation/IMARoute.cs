/*
 * Route contract built step by step. Elements are appended or the last one removed, and the route
 * can be checked for closing and then closed. It also exposes direction, consistency and the
 * possible next elements.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoute
    {
        RouteDirectionTypeInternal Direction { get; }
        bool IsClosed { get; }
        bool IsConsistent { get; }
        string Name { get; set; }
        IMARouteElements PossibleSuccessors { get; }
        IMARouteElements Route { get; }
        bool AddElement(IMARouteElement Element);
        bool CanCloseRoute();
        bool CloseRoute();
        bool RemoveLastElement();
    }
}
