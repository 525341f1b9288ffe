/*
 * Trajectory shape whose start or end can be connected to a connection point with an offset, to a
 * road lane in a route direction, or to the start or end of another trajectory, each call
 * returning a bool.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeTrajectoryObjectInternal
    {
        bool ConnectToConnectionPoint(ShapeReferenceTypeInternal Reference, object ConnectionPoint, double Offset);
        bool ConnectToRoadLane(ShapeReferenceTypeInternal Reference, IRoadConnectionPointInternal RoadConnectionPoint, RouteDirectionTypeInternal Direction);
        bool ConnectToTrajectory(ShapeReferenceTypeInternal SourceReference, IShapeTrajectoryObjectInternal Trajectory, ShapeReferenceTypeInternal TargetReference);
        /// <summary>
        /// IsConsistent and Violation are read-only; the violation type comes from the scenario
        /// access road interfaces namespace.
        /// </summary>
        bool IsConsistent { get; }
        torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.TrajectoryViolationTypesInternal Violation { get; }
    }
}
