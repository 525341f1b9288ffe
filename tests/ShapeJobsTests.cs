/*
 * Exercises shape collections on roads and junctions through the automation interfaces. The tests
 * cover adding shapes by type name, switching a shape's active element or its geometry, nodes that
 * follow the shape's position, export and import round trips, connecting trajectories, and
 * removing shapes. Each test opens its own network through Host and then works only through the
 * returned wrappers. Several tests hold a wrapper across a change and then check whether it still
 * works afterwards.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using Xunit;

namespace RoadNetworkTests
{
    // The host registers its services process-wide; share the collection that keeps Open calls apart.
    [Collection("RoadsideJobsTests")]
    public class ShapeJobsTests
    {
        /// <summary>
        /// One long scenario in which later assertions depend on earlier steps, such as the shape
        /// count after an import and which shape a removal leaves at index 0.
        /// </summary>
        [Fact]
        public void Job12_Shapes()
        {
            // Besides the network, Open hands back the path of its file, and the export below
            // writes next to that file.
            IMARoadNetwork network = Host.Open(out string filePath);
            IMARoad road = network.Roads.Item(0);
            IMAShapes shapes = road.Shapes;
            IMAShape shape = shapes.Add("Continuous");
            var barrier = (IMAShapeContinuousObject)shape.ActiveElement;
            barrier.Name = "Rail";
            IMAShapeGeometry geometry = barrier.Geometry;
            // The cast expects a new continuous object's geometry to start as a guard rail, with a
            // default width of 0.3 that the next asserts check.
            var rail = (IMAShapeGeometryGuardRail)geometry.ActiveElement;
            rail.Interval = 2.5;
            Assert.Equal(2.5, rail.Interval);
            Assert.Equal(0.3, rail.Width);
            // Activate takes either a type name or an integer type value, and returns the newly
            // active geometry with its own default size.
            Assert.Equal(0.6, ((IMAShapeGeometryConcreteBarrier)geometry.Activate("ConcreteBarrier")).Width);
            Assert.Equal(1.0, ((IMAShapeGeometryRedAndWhiteBarrier)geometry.Activate((int)GeometryTypesInternal.RedAndWhiteBarrier)).Height);
            Assert.Equal(0.4, ((IMAShapeGeometryYellowBarrier)geometry.Activate("YellowBarrier")).Width);
            var custom = (IMAShapeGeometryCustom)geometry.Activate("CustomGeometry");
            custom.Width = 2.5;
            // The width set on the element returned by Activate reads back through ActiveElement,
            // so both refer to the same active geometry.
            Assert.Equal(2.5, ((IMAShapeGeometryCustom)geometry.ActiveElement).Width);

            IMANodes nodes = barrier.Nodes;
            nodes.Add();
            // One Add on a fresh continuous object yields three nodes, so the object starts with
            // two.
            Assert.Equal(3, nodes.Count);
            var last = (IMARoadNode)nodes.Item(2);
            Assert.Equal(20, last.S, 6);
            // Changing the shape's position moves its nodes: S 5 shifts the last node from 20 to
            // 25, and D -1 puts it at lateral -1, read through the node wrapper fetched earlier.
            var position = (IMARoadShapePosition)barrier.Position;
            position.S = 5;
            position.D = -1;
            Assert.Equal(25, last.S, 6);
            Assert.Equal(-1, last.D, 6);

            string shapeFile = Path.Combine(Path.GetDirectoryName(filePath), "rail.mat");
            // The export must succeed before the import, because the import reads this file back.
            Assert.True(shape.Export(shapeFile, false));
            // Import appends a second shape whose name, type, node count and node positions match
            // the exported one.
            var copy = (IMAShapeContinuousObject)shapes.Import(shapeFile).ActiveElement;
            Assert.Equal(2, shapes.Count);
            Assert.Equal("Rail", copy.Name);
            Assert.Equal(barrier.Type, copy.Type);
            Assert.Equal(3, copy.Nodes.Count);
            Assert.Equal(25, ((IMARoadNode)copy.Nodes.Item(2)).S, 6);
            Assert.Equal(-1, ((IMARoadNode)copy.Nodes.Item(2)).D, 6);

            var path = (IMAShapeTrajectoryObject)shapes.Add("Trajectory").ActiveElement;
            // A new trajectory reports a violation and is inconsistent until both of its ends are
            // connected.
            Assert.NotEqual(TrajectoryViolationTypesInternal.None, path.Violation);
            Assert.False(path.IsConsistent);
            // Both ends attach at lateral -1.75, and afterwards the end node sits at S equal to
            // the road length.
            Assert.True(path.ConnectToConnectionPoint(ShapeReferenceTypeInternal.Start, road.ConnectionPoints.Item(0), -1.75));
            Assert.True(path.ConnectToConnectionPoint(ShapeReferenceTypeInternal.End, road.ConnectionPoints.Item(1), -1.75));
            Assert.Equal(TrajectoryViolationTypesInternal.None, path.Violation);
            Assert.Equal(road.Length, ((IMARoadNode)path.Nodes.Item(1)).S, 6);
            Assert.True(path.IsConsistent);

            // Removing the original leaves two shapes, the trajectory and the imported copy, and
            // the copy named Rail now comes first.
            Assert.True(shapes.Remove(shape));
            Assert.Equal(2, shapes.Count);
            Assert.Equal("Rail", ((IMAShapeContinuousObject)shapes.Item(0).ActiveElement).Name);

            IMAShapes junctionShapes = network.Junctions.Add(3).Shapes;
            IMAShape mark = junctionShapes.Add("Lateral");
            var line = (IMAShapeLine)mark.ActiveElement;
            // Junction shapes are placed by relative X and Y; moving the position to (4, 2) moves
            // the end node to (14, 2), 10 along X from the position.
            var place = (IMAJunctionShapePosition)line.Position;
            place.RelativeX = 4;
            place.RelativeY = 2;
            var end = (IMAJunctionNode)line.Nodes.Item(1);
            Assert.Equal(14, end.RelativeX, 6);
            Assert.Equal(2, end.RelativeY, 6);
            // Switching the junction shape to a repeating object keeps the node layout, so its
            // second node is still at X 14.
            Assert.IsAssignableFrom<IMAShapeRepeatingObject>(mark.Activate("RepeatingObject"));
            Assert.Equal(14, ((IMAJunctionNode)((IMAShapeRepeatingObject)mark.ActiveElement).Nodes.Item(1)).RelativeX, 6);
            Assert.True(junctionShapes.Remove(0));
            Assert.Equal(0, junctionShapes.Count);
        }

        /// <summary>
        /// One row passes types as names and the other as integers, so both overloads of Activate
        /// are covered for valid and unknown types.
        /// </summary>
        [Theory]
        [InlineData("TrajectoryObject", "Bridge")]
        [InlineData((int)ShapeTypesInternal.TrajectoryObject, 99)]
        public void ShapeActivate_KeepsNameAndInvalidatesOldElement_AndRefusesUnknownType(object type, object unknown)
        {
            IMAShape shape = Host.Open().Roads.Item(0).Shapes.Add("Lateral");
            var line = (IMAShapeLine)shape.ActiveElement;
            line.Name = "Edge";
            var trajectory = (IMAShapeTrajectoryObject)shape.Activate(type);
            Assert.Same(trajectory, shape.ActiveElement);
            Assert.Equal("Edge", trajectory.Name);
            // After Activate, the wrapper of the replaced line throws, while its name carries over
            // to the new element.
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => line.Name).Message);
            // An unknown type throws and leaves the active element unchanged.
            Assert.Throws<ArgumentOutOfRangeException>(() => shape.Activate(unknown));
            Assert.Same(trajectory, shape.ActiveElement);
        }

        [Fact]
        public void RemovedShape_WrappersThrowObjectIsInvalid()
        {
            IMAShapes shapes = Host.Open().Roads.Item(0).Shapes;
            IMAShape shape = shapes.Add("Continuous");
            var barrier = (IMAShapeContinuousObject)shape.ActiveElement;
            IMANodes nodes = barrier.Nodes;
            var position = (IMARoadShapePosition)barrier.Position;
            Assert.True(shapes.Remove(0));
            // A second removal of the same shape returns false instead of throwing.
            Assert.False(shapes.Remove(shape));
            // Every wrapper taken before the removal, including the shape, its element, its nodes
            // and its position, throws the same invalid-object error.
            foreach (Action call in new Action[] { () => _ = shape.ActiveElement, () => _ = barrier.Name, () => _ = nodes.Count, () => _ = position.S })
            {
                Assert.Equal("Object is invalid.", Assert.Throws<COMException>(call).Message);
            }
        }

        [Fact]
        public void NodeTypeChange_HeldNodeWrapperPublishesAliasOnItsNewNode()
        {
            var line = (IMAShapeLine)Host.Open().Junctions.Add(3).Shapes.Add("Lateral").ActiveElement;
            var node = (IMAJunctionNode)line.Nodes.Item(1);
            // StartAngle is not available as an alias on the node's default section type, but
            // becomes available after the switch to Spline on the same held wrapper.
            Assert.False(node.AddAlias("StartAngle"));
            node.SectionType = JunctionSectionTypesInternal.Spline;
            Assert.True(node.AddAlias("StartAngle"));
        }

        /// <summary>
        /// A direct route lands at lateral -1.75 and an oncoming route at +1.75, the sign following
        /// the travel direction.
        /// </summary>
        [Theory]
        [InlineData(RouteDirectionTypeInternal.Direct, -1.75)]
        [InlineData(RouteDirectionTypeInternal.Oncoming, 1.75)]
        public void TrajectoryConnectedToRoadLanes_LandsOnTheLaneAtBothEnds(RouteDirectionTypeInternal direction, double d)
        {
            IMARoads roads = Host.Open().Roads;
            IMARoad road = roads.Item(0);
            IMARoad before = roads.Add();
            IMARoad after = roads.Add();
            // Neighbouring roads are connected before and after the middle road so the trajectory
            // can reach lanes at their connection points.
            Assert.True(((IMARoadConnnectionPoint)before.ConnectionPoints.Item(1)).MoveAndConnect(road.ConnectionPoints.Item(0)));
            Assert.True(((IMARoadConnnectionPoint)after.ConnectionPoints.Item(0)).MoveAndConnect(road.ConnectionPoints.Item(1)));
            var path = (IMAShapeTrajectoryObject)road.Shapes.Add("Trajectory").ActiveElement;
            Assert.True(path.ConnectToRoadLane(ShapeReferenceTypeInternal.Start, (IMARoadConnnectionPoint)before.ConnectionPoints.Item(1), direction));
            Assert.True(path.ConnectToRoadLane(ShapeReferenceTypeInternal.End, (IMARoadConnnectionPoint)after.ConnectionPoints.Item(0), direction));
            // Both trajectory nodes end up at the same lateral offset, one lane from the centre.
            Assert.Equal(d, ((IMARoadNode)path.Nodes.Item(0)).D, 6);
            Assert.Equal(d, ((IMARoadNode)path.Nodes.Item(1)).D, 6);
        }

        [Fact]
        public void ShapeFile_KeepsWhatTheShapeMembersSet()
        {
            // The network is opened through the roadside tests' helper with an object file, and
            // the repeating object below activates a traffic object type named Tree.
            IMARoadNetwork network = RoadsideJobsTests.OpenWithObjects("Tree.osgb");
            // A unique temporary name keeps runs from clashing, and every Copy call overwrites
            // this same file.
            string file = Path.Combine(Path.GetTempPath(), "shape-" + Guid.NewGuid().ToString("N") + ".mat");
            // Exports the shape and imports it into the given collection, returning the new active
            // element cast to the expected type.
            T Copy<T>(IMAShapes shapes, IMAShape shape)
            {
                Assert.True(shape.Export(file, true));
                return (T)shapes.Import(file).ActiveElement;
            }

            IMAShapes roadShapes = network.Roads.Item(0).Shapes;
            IMAShape shape = roadShapes.Add("Continuous");
            var barrier = (IMAShapeContinuousObject)shape.ActiveElement;
            barrier.Offset = 0.5;
            var custom = (IMAShapeGeometryCustom)barrier.Geometry.Activate("CustomGeometry");
            custom.Width = 2.5;
            custom.Height = 1.5;
            custom.ColorID = 3;
            custom.TypeID = 4;
            ((IMARoadNode)barrier.Nodes.Item(1)).SectionType = RoadSectionTypesInternal.Arc;
            var barrierCopy = Copy<IMAShapeContinuousObject>(roadShapes, shape);
            var customCopy = (IMAShapeGeometryCustom)barrierCopy.Geometry.ActiveElement;
            // Tuples compare offset, custom size, colour and type ids together, so a single assert
            // checks that all of them survive the file.
            Assert.Equal((0.5, 2.5, 1.5, 3, 4), (barrierCopy.Offset, customCopy.Width, customCopy.Height, customCopy.ColorID, customCopy.TypeID));
            Assert.Equal(RoadSectionTypesInternal.Arc, ((IMARoadNode)barrierCopy.Nodes.Item(1)).SectionType);

            shape = roadShapes.Add("Repeating");
            var posts = (IMAShapeRepeatingObject)shape.ActiveElement;
            (posts.Distance, posts.Offset, posts.OffsetToOwner, posts.AngleX, posts.AngleY, posts.AngleZ) = (7, -1, 2, 10, 20, 30);
            posts.TrafficObjectType.Activate("Tree");
            var postsCopy = Copy<IMAShapeRepeatingObject>(roadShapes, shape);
            Assert.Equal((7.0, -1.0, 2.0, 10.0, 20.0, 30.0), (postsCopy.Distance, postsCopy.Offset, postsCopy.OffsetToOwner, postsCopy.AngleX, postsCopy.AngleY, postsCopy.AngleZ));
            Assert.Equal("Tree", ((IMATrafficObjectType)postsCopy.TrafficObjectType.ActiveElement).Name);

            IMAShapes junctionShapes = network.Junctions.Add(3).Shapes;
            shape = junctionShapes.Add("Trajectory");
            IMANodes nodes = ((IMAShapeTrajectoryObject)shape.ActiveElement).Nodes;
            ((IMAJunctionNode)nodes.Item(0)).SectionType = JunctionSectionTypesInternal.Spline;
            // The node is fetched again after its section type changes, and the spline angles are
            // set on that wrapper.
            var spline = (IMAJunctionNode)nodes.Item(0);
            (spline.StartAngle, spline.EndAngle) = (15, 25);
            var splineCopy = (IMAJunctionNode)Copy<IMAShapeTrajectoryObject>(junctionShapes, shape).Nodes.Item(0);
            // The copy keeps the spline type together with both angles.
            Assert.Equal((JunctionSectionTypesInternal.Spline, 15.0, 25.0), (splineCopy.SectionType, splineCopy.StartAngle, splineCopy.EndAngle));
        }
    }
}
