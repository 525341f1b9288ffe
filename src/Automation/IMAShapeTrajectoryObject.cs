/*
 * Trajectory shape with settable description, ID and name, and read-only nodes, position, type,
 * consistency and violation. It can be attached to a connection point, a road lane, or another
 * trajectory.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeTrajectoryObject
    {
        string Description { get; set; }
        int ID { get; set; }
        bool IsConsistent { get; }
        string Name { get; set; }
        IMANodes Nodes { get; }
        object Position { get; }
        ShapeTypesInternal Type { get; }
        /// <summary>
        /// The violation type is fully qualified and comes from a namespace that this file does not
        /// import.
        /// </summary>
        torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.TrajectoryViolationTypesInternal Violation { get; }
        bool AddAlias(string PropertyName);
        /// <summary>
        /// Each connect call takes a reference end and returns a bool. The connection point is
        /// passed as an untyped object here, while the lane variant takes a typed road connection
        /// point and a direction.
        /// </summary>
        bool ConnectToConnectionPoint(ShapeReferenceTypeInternal Reference, object ConnectionPoint, double Offset);
        bool ConnectToRoadLane(ShapeReferenceTypeInternal Reference, IMARoadConnnectionPoint RoadConnectionPoint, RouteDirectionTypeInternal Direction);
        bool ConnectToTrajectory(ShapeReferenceTypeInternal SourceReference, IMAShapeTrajectoryObject Trajectory, ShapeReferenceTypeInternal TargetReference);
    }
}
