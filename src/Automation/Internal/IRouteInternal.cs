/*
 * A route is built element by element: elements are added or the last one removed, possible
 * successors are listed, and the route can be tested for closing and then closed, with read-only
 * consistency and closed state.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRouteInternal
    {
        bool AddElement(IRouteElementInternal Element);
        bool CanCloseRoute();
        bool CloseRoute();
        RouteDirectionTypeInternal Direction { get; }
        bool IsClosed { get; }
        bool IsConsistent { get; }
        string Name { get; set; }
        IRouteElementsInternal PossibleSuccessors { get; }
        bool RemoveLastElement();
        IRouteElementsInternal Route { get; }
    }
}
