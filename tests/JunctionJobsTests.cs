/*
 * Tests that drive the road-network automation interfaces through lanes, lane links, line
 * markings, junctions, routes, position markers, user signals and V2X data. Each test starts from
 * a fresh network returned by Host.Open. Most tests change an object through one wrapper and then
 * read it back through a new lookup from its collection, which shows the change reached the stored
 * data. RoadJunctionRoad builds the two-road, three-arm layout the route tests need, and Names and
 * Items turn a non-generic enumerator into a list for assertions. Several tests pin down the error
 * contract: a removed object's wrapper throws a COMException with "Object is invalid.", and a
 * refused value throws ArgumentOutOfRangeException while the stored value stays.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using Xunit;
using LineSpacingTextureTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.LineSpacingTextureTypes;
using RoadSideTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.RoadSideTypes;

namespace RoadNetworkTests
{
    public class JunctionJobsTests
    {
        /// <summary>
        /// Filler for maneuver slots a call does not use; lane-link Add and the maneuver add and
        /// remove calls take five maneuver arguments, and None marks the unused ones.
        /// </summary>
        private const AllowedManeuverType NoManeuver = AllowedManeuverType.None;

        /// <summary>
        /// Works on the first lane section of the default road: section order and start positions,
        /// lane widths, successor lane links and their maneuvers, line presets and line types, and
        /// lane V2X values.
        /// </summary>
        [Fact]
        public void Job05_LanesAndLines()
        {
            IMALaneSections sections = Host.Open().Roads.Item(0).LaneSections;
            IMALaneSection first = sections.Item(0);
            IMALaneSection added = sections.Add();
            // InsertAfter(0) puts the new section at index 1 and pushes the section from Add to
            // index 2, so the order is first, inserted, added.
            IMALaneSection inserted = sections.InsertAfter(0);
            Assert.Equal(3, sections.Count);
            Assert.Same(inserted, sections.Item(1));
            first.Length = 40;
            // The inserted section starts where the first one ends: with the first section 40
            // long, its S reads 40.
            Assert.Equal(40, inserted.S, 6);
            // Removing index 1 drops the inserted section, and the section from Add moves up to
            // index 1.
            Assert.True(sections.Remove(1));
            Assert.Same(added, sections.Item(1));

            // The width is read before the edits so the later check can compare the difference:
            // border 0.5 plus 0.2 on the centre lane plus the new 3.0 lane gives 3.7.
            double width = first.RoadWidth;
            first.BorderWidthLeft = 0.5;
            first.CenterLane.Width += 0.2;
            IMALane lane = first.Lanes.Add(RoadSideTypes.RoadSideLeft);
            lane.Width = 3.0;
            // The new left lane gets index 2, so the left side already holds lane 1 and new lanes
            // are numbered outward.
            Assert.Equal(2, lane.LaneIndex);
            Assert.Same(lane, first.Lanes.ItemByLaneIndex(2));
            Assert.Equal(width + 3.7, first.RoadWidth, 6);
            // Remove by side takes the lane just added, leaving the section with two lanes.
            Assert.True(first.Lanes.Remove(RoadSideTypes.RoadSideLeft));
            Assert.Equal(2, first.Lanes.Count);

            IMALane right = first.Lanes.ItemByLaneIndex(-1);
            // Links the right lane, index -1, to lane -1 of the following section with no
            // connection point passed; Straight and Left are the starting maneuvers.
            IMALaneLink link = right.SuccessorLaneLinks.Add(-1, null, true, AllowedManeuverType.Straight, AllowedManeuverType.Left, NoManeuver, NoManeuver, NoManeuver);
            Assert.Equal(-1, link.Index);
            // The successor link also appears as a predecessor link on lane -1 of the next
            // section, so one Add records the link on both lanes.
            Assert.Equal(1, added.Lanes.ItemByLaneIndex(-1).PredecessorLaneLinks.Count);
            // The maneuver set is edited in place: Right is added, Left removed, and each call
            // reports success.
            Assert.True(link.AddAllowedManeuver(AllowedManeuverType.Right, NoManeuver, NoManeuver, NoManeuver, NoManeuver));
            Assert.True(link.RemoveAllowedManeuver(AllowedManeuverType.Left, NoManeuver, NoManeuver, NoManeuver, NoManeuver));
            Assert.Contains(AllowedManeuverType.Right, link.AllowedManeuver);
            Assert.DoesNotContain(AllowedManeuverType.Left, link.AllowedManeuver);

            IMALineProperty outer = right.OuterLine;
            // This preset yields two lines, a solid one at index 0 and a dashed one at index 1.
            outer.Preset = LinePresetsInternal.LinePresetsInternalSingleSolidBroken;
            Assert.Equal(2, outer.NumberOfLines);
            Assert.IsAssignableFrom<IMADashLine>(outer.Lines.Item(1).ActiveElement);
            IMASolidLine solid = (IMASolidLine)outer.Lines.Item(0).ActiveElement;
            IMADashLine dash = (IMADashLine)outer.Lines.Item(1).ActiveElement;
            solid.Width = 0.1;
            dash.Width = 0.2;
            outer.Spacing.Distance = 0.3;
            outer.Spacing.Texture = LineSpacingTextureTypes.Fragment;
            outer.Spacing.Color.Hex = "FF102030";
            // The complete width sums the line widths and the spacing: 0.1 solid plus 0.2 dash
            // plus 0.3 spacing gives 0.6.
            Assert.Equal(0.6, outer.CompleteWidth, 6);
            // The colour set as a hex string is read back channel by channel.
            Assert.Equal(0x20, outer.Spacing.Color.Green);
            Assert.Equal(LineSpacingTextureTypes.Fragment, outer.Spacing.Texture);
            IMABicolorLine bicolor = (IMABicolorLine)outer.Lines.Item(0).Activate(LineTypesInternal.Bicolor);
            bicolor.FirstLineLength = 2.5;
            Assert.Equal(2.5, ((IMABicolorLine)outer.Lines.Item(0).ActiveElement).FirstLineLength, 6);
            IMADashLine dashed = (IMADashLine)outer.Lines.Item(0).Activate(LineTypesInternal.Dash);
            dashed.GapLength = 4;
            Assert.Equal(4, ((IMADashLine)outer.Lines.Item(0).ActiveElement).GapLength, 6);
            // Switching back to Solid returns an element whose Type reads Solid, closing the round
            // trip Solid, Bicolor, Dash, Solid.
            IMASolidLine back = (IMASolidLine)outer.Lines.Item(0).Activate(LineTypesInternal.Solid);
            Assert.Equal(LineTypesInternal.Solid, back.Type);

            // The V2X values set through v2x are read back through right.V2X to show they reach
            // the lane's data.
            IMALaneV2XProperties v2x = right.V2X;
            v2x.Radius = 3.5;
            v2x.LaneAttribute = V2XLaneAttributeType.crosswalk;
            v2x.SignalGroupID = 4;
            Assert.True(v2x.AddLaneSharingType(V2XLaneSharingType.privateEntitlement));
            Assert.Equal(3.5, right.V2X.Radius, 6);
            Assert.Equal(V2XLaneAttributeType.crosswalk, right.V2X.LaneAttribute);
            Assert.Equal(4, right.V2X.SignalGroupID);
            Assert.Equal(new[] { V2XLaneSharingType.privateEntitlement }, right.V2X.LaneSharing);
        }

        /// <summary>
        /// Builds a four-arm junction, names it, connects one arm to the end of the default road,
        /// moves and reshapes it, edits a border and a lateral shape, then breaks consistency,
        /// disconnects and removes the junction.
        /// </summary>
        [Fact]
        public void Job06_Junctions()
        {
            IMARoadNetwork network = Host.Open();
            IMARoad road = network.Roads.Item(0);
            IMAJunction junction = network.Junctions.Add(4);
            Assert.Equal(4, junction.ConnectionPoints.Count);
            Assert.Equal(4, junction.Borders.Count);
            junction.Name = "Cross";
            junction.Description = "four arms";
            // Lookup by the name just set and by index return the same wrapper object.
            Assert.Same(junction, network.Junctions.Item("Cross"));
            Assert.Same(junction, network.Junctions.Item(0));

            IMARoadConnnectionPoint roadEnd = (IMARoadConnnectionPoint)road.ConnectionPoints.Item(1);
            IMAJunctionConnnectionPoint arm = (IMAJunctionConnnectionPoint)junction.ConnectionPoints.Item(0);
            // MoveAndConnect moves the whole junction onto the road end and pairs both points, so
            // each CounterPart names the other; the junction start then reads X 110 and angle 180.
            Assert.True(arm.MoveAndConnect(roadEnd));
            Assert.Same(roadEnd, arm.CounterPart);
            Assert.Same(arm, roadEnd.CounterPart);
            Assert.Equal(110, junction.StartParameter.X, 6);
            Assert.Equal(180, junction.StartParameter.AngleZ, 6);
            Assert.True(junction.IsConsistent);

            // Moving the reference point shifts the junction start to Y 5 while the connected arm
            // stays consistent.
            Assert.True(junction.MoveReferencePoint(115, 5));
            Assert.Equal(5, junction.StartParameter.Y, 6);
            Assert.True(arm.IsConsistent);
            junction.ReferencePoint.Z = 1;
            arm.Position.Z = 5;
            // The Z of 5 set directly on the arm does not survive AdaptProperties: with the
            // reference point at Z 1, the arm reads -1.
            junction.AdaptProperties();
            Assert.Equal(-1, arm.Position.Z, 6);
            junction.ReferencePoint.AngleX = 0.1;
            Assert.Equal(0.1, junction.ReferencePoint.AngleX, 6);

            IMABorder border = (IMABorder)junction.Borders.Item(1);
            border.Type = BorderTypeInternal.Exit;
            Assert.Equal(BorderTypeInternal.Exit, ((IMABorder)junction.Borders.Item(1)).Type);

            // The active element of a new Lateral shape is a shape line whose nodes are junction
            // nodes.
            IMANodes nodes = ((IMAShapeLine)junction.Shapes.Add("Lateral").ActiveElement).Nodes;
            IMAJunctionNode node = (IMAJunctionNode)nodes.Add();
            node.RelativeX = 3;
            node.SectionType = JunctionSectionTypesInternal.Spline;
            // The node is looked up again as the last node, so Add appends and the edits made
            // through node show there.
            IMAJunctionNode spline = (IMAJunctionNode)nodes.Item(nodes.Count - 1);
            Assert.Equal(JunctionSectionTypesInternal.Spline, spline.SectionType);
            Assert.Equal(3, spline.RelativeX, 6);

            IMAJunctionConnnectionPoint other = (IMAJunctionConnnectionPoint)junction.ConnectionPoints.Item(1);
            // Placing a second arm on the first arm's position makes the junction inconsistent.
            other.Position.X = arm.Position.X;
            other.Position.Y = arm.Position.Y;
            Assert.False(junction.IsConsistent);
            // Disconnect from the junction side clears CounterPart on both points.
            arm.Disconnect();
            Assert.Null(arm.CounterPart);
            Assert.Null(roadEnd.CounterPart);

            Assert.True(network.Junctions.Remove(junction));
            Assert.Equal(0, network.Junctions.Count);
        }

        /// <summary>
        /// Builds a route Road 1, junction, Road 2 on the RoadJunctionRoad layout, picks an
        /// explicit path through the junction, checks path lengths, then shortens it and builds a
        /// second route that closes as a loop.
        /// </summary>
        [Fact]
        public void Job07_Routes()
        {
            IMARoadNetwork network = RoadJunctionRoad(out IMAJunction junction);
            IMARoute route = network.Routes.Add("R");
            // An empty route offers Road 1 by name; once Road 1 is added, Road 2 is offered at
            // index 0.
            Assert.True(route.AddElement(route.PossibleSuccessors.Item("Road 1")));
            Assert.Equal("Road 2", route.PossibleSuccessors.Item(0).RoadName);
            Assert.True(route.AddElement(route.PossibleSuccessors.Item(0)));
            // Adding Road 2 after Road 1 puts the junction between them, so the route holds three
            // elements.
            Assert.Equal(new[] { "Road 1", "Junction", "Road 2" }, Names(route.Route));
            Assert.Equal(RouteDirectionTypeInternal.routeDirectionTypeRight, route.Direction);

            // Resetting the lane links gives the junction its default paths, and its route element
            // then offers two.
            junction.ResetLaneLinksToDefault();
            IMAActiveRouteElementPath path = route.Route.Item(1).Path;
            Assert.Equal(2, path.AvailableElements.Count);
            // Activating path 1 makes it the explicit path, named after the arms it joins and 20
            // long, while Road 1's active path covers the whole 100 of the road.
            IMARouteElementPath taken = path.Activate(1);
            Assert.Equal(RouteElementPathTypesInternal.pathTypeExplicit, taken.Type);
            Assert.Equal("Junction 1-2", path.ActiveElement.Name);
            Assert.Equal(20, taken.Length, 6);
            Assert.Equal(100, route.Route.Item(0).Path.ActiveElement.Length, 6);
            // The route Road 1, junction, Road 2 cannot close; the loop built below on Road 2
            // alone can.
            Assert.False(route.CanCloseRoute());
            // One call removes Road 2 together with the junction added with it, leaving only Road
            // 1.
            Assert.True(route.RemoveLastElement());
            Assert.Equal(1, route.Route.Count);

            // Road 2 leaves arm 2 and comes back at arm 3 of the same junction, so a route holding
            // only Road 2 can be closed.
            IMARoute loop = network.Routes.Add("Loop");
            Assert.True(loop.AddElement(loop.PossibleSuccessors.Item("Road 2")));
            Assert.True(loop.CanCloseRoute());
            Assert.True(loop.CloseRoute());
            Assert.True(loop.IsClosed);
            // Removing the first route moves the loop to index 0.
            Assert.True(network.Routes.Remove(route));
            Assert.Same(loop, network.Routes.Item(0));
        }

        /// <summary>
        /// Adds, edits and removes position markers on a road, by S and D, and on a junction, by X
        /// and Y.
        /// </summary>
        [Fact]
        public void Job13_PositionMarkers()
        {
            IMARoadNetwork network = Host.Open();
            IMAPositionMarkers roadMarkers = network.Roads.Item(0).PositionMarker;
            // Road markers get IDs counting up from 1 in the order added.
            IMARoadPositionMarker first = (IMARoadPositionMarker)roadMarkers.Add();
            IMARoadPositionMarker second = (IMARoadPositionMarker)roadMarkers.Add();
            Assert.Equal(new[] { 1, 2 }, new[] { first.ID, second.ID });
            second.Name = "Gate";
            second.Description = "entry";
            // ID 7 is accepted because no other marker holds it; a taken ID is refused in
            // RefusedValues_ThrowArgumentOutOfRange_AndKeepTheStoredValue.
            second.ID = 7;
            second.Position.S = 30;
            second.Position.D = -1.5;
            // Removing the first marker leaves the second at index 0 with all its values intact.
            Assert.True(roadMarkers.Remove(first));
            IMARoadPositionMarker kept = (IMARoadPositionMarker)roadMarkers.Item(0);
            Assert.Same(second, kept);
            Assert.Equal(("Gate", "entry", 7, 30.0, -1.5), (kept.Name, kept.Description, kept.ID, kept.Position.S, kept.Position.D));

            IMAJunction junction = network.Junctions.Add(3);
            junction.MoveReferencePoint(12, 34);
            IMAPositionMarkers junctionMarkers = junction.PositionMarker;
            // A junction marker added after the reference point moved to (12, 34) takes that point
            // as its position.
            IMAJunctionPositionMarker marker = (IMAJunctionPositionMarker)junctionMarkers.Add();
            Assert.Equal((12.0, 34.0), (marker.Position.X, marker.Position.Y));
            marker.Position.X = 15;
            marker.Name = "Centre";
            Assert.Equal(15, ((IMAJunctionPositionMarker)junctionMarkers.Item(0)).Position.X, 6);
            Assert.True(junctionMarkers.Remove(0));
            Assert.Equal(0, junctionMarkers.Count);
        }

        /// <summary>
        /// The network holds ten user signals indexed 0 to 9; values set through one wrapper read
        /// back through a new lookup, and the enumerator ends at index 9.
        /// </summary>
        [Fact]
        public void Job14_UserSignals()
        {
            IMAUserSignals signals = Host.Open().UserSignals;
            Assert.Equal(10, signals.Count);
            IMAUserSignal signal = signals.Item(3);
            Assert.Equal(3, signal.Index);
            signal.Alias = "speed";
            signal.Comment = "km/h";
            signal.Value = 50;
            IMAUserSignal again = signals.Item(3);
            Assert.Equal(("speed", "km/h", 50.0), (again.Alias, again.Comment, again.Value));
            Assert.Equal(9, Items<IMAUserSignal>(signals.GetEnumerator()).Last().Index);
        }

        /// <summary>
        /// Covers network V2X region data, junction V2X lane width, signal groups and their IDs,
        /// and signals with durations and phases.
        /// </summary>
        [Fact]
        public void Job15_V2X()
        {
            IMARoadNetwork network = Host.Open();
            network.V2X.CountryCode = "DE";
            network.V2X.RegionID = 7;
            Assert.Equal(("DE", 7), (network.V2X.CountryCode, network.V2X.RegionID));

            IMAJunctionV2XProperties v2x = network.Junctions.Add(3).V2X;
            v2x.Enabled = true;
            v2x.LaneWidth = 3.0;
            Assert.True(v2x.Enabled);
            Assert.Equal(3.0, v2x.LaneWidth, 6);

            IMAV2XSignalGroups groups = v2x.TrafficLightController.SignalGroups;
            // Signal groups get IDs 1 and 2 in the order added; ItemById looks up by ID, not by
            // index.
            IMAV2XSignalGroup first = (IMAV2XSignalGroup)groups.Add();
            IMAV2XSignalGroup second = (IMAV2XSignalGroup)groups.Add();
            Assert.Equal(new[] { 1, 2 }, new[] { first.ID, second.ID });
            Assert.Same(second, groups.ItemById(2));
            second.Name = "Main";
            Assert.Equal("Main", ((IMAV2XSignalGroup)groups.Item(1)).Name);

            IMAV2XSignals signals = second.Signals;
            IMAV2XSignal green = (IMAV2XSignal)signals.Add(30, TrafficLightPhaseType.Green);
            // Insert(0, ...) puts a 5-second signal before the 30-second one from Add.
            IMAV2XSignal head = (IMAV2XSignal)signals.Insert(0, 5, TrafficLightPhaseType.Green);
            Assert.Same(head, signals.Item(0));
            Assert.Equal(new[] { 5.0, 30.0 }, new[] { head.Duration, green.Duration });
            green.Duration = 12;
            green.Phase = TrafficLightPhaseType.Green;
            // Removing index 0 takes the inserted head, so the signal left is the edited one, now
            // 12 seconds.
            Assert.True(signals.Remove(0));
            IMAV2XSignal left = (IMAV2XSignal)signals.Item(0);
            Assert.Equal((12.0, TrafficLightPhaseType.Green), (left.Duration, left.Phase));

            // Once group 1 is removed no group has ID 1, so ItemById(1) throws
            // ArgumentOutOfRangeException.
            Assert.True(groups.Remove(first));
            Assert.Equal(1, groups.Count);
            Assert.Throws<ArgumentOutOfRangeException>(() => groups.ItemById(1));
        }

        /// <summary>
        /// Two successor links from the same lane target lane index -1; Add returns the second, new
        /// link, whose connection point resolves its associated element to road Next.
        /// </summary>
        [Fact]
        public void LaneLinkAdd_ReturnsTheNewLink_WhenAnotherLinkHasTheSameLaneIndex()
        {
            IMARoadNetwork network = Host.Open();
            IMARoad road = network.Roads.Item(0);
            IMARoad next = network.Roads.Add();
            next.Name = "Next";
            // Next's start is moved onto and connected to road 1's end, so a link through that
            // connection point reaches Next.
            Assert.True(((IMARoadConnnectionPoint)next.ConnectionPoints.Item(0)).MoveAndConnect(road.ConnectionPoints.Item(1)));
            // A second lane section is added so lane -1 of section 0 has a following section.
            road.LaneSections.Add();
            IMALaneLinks links = road.LaneSections.Item(0).Lanes.ItemByLaneIndex(-1).SuccessorLaneLinks;
            links.Add(-1, null, false, AllowedManeuverType.Straight, NoManeuver, NoManeuver, NoManeuver, NoManeuver);
            IMALaneLink toNext = links.Add(-1, (IMARoadConnnectionPoint)road.ConnectionPoints.Item(1), false, AllowedManeuverType.Straight, NoManeuver, NoManeuver, NoManeuver, NoManeuver);
            Assert.Equal("Next", ((IMARoad)toNext.AssociatedRoadNetworkElement).Name);
        }

        /// <summary>
        /// Adding the same road twice is refused, and a one-road route that does not form a loop
        /// cannot close.
        /// </summary>
        [Fact]
        public void Route_RefusesElementThatCannotFollow_AndStaysOpenWhereItCannotClose()
        {
            IMARoadNetwork network = RoadJunctionRoad(out _);
            // road1 comes from another route's successor list, and route R still accepts it as its
            // first element.
            IMARouteElement road1 = network.Routes.Add("Any").PossibleSuccessors.Item("Road 1");
            IMARoute route = network.Routes.Add("R");
            Assert.True(route.AddElement(road1));
            // Road 1 cannot follow itself, so the second add is refused and the count stays 1.
            Assert.False(route.AddElement(road1));
            Assert.Equal(1, route.Route.Count);
            Assert.False(route.CanCloseRoute());
            Assert.False(route.CloseRoute());
            Assert.False(route.IsClosed);
        }

        /// <summary>
        /// Connecting an arm to a sibling arm of its own junction is refused, ModifyAndConnect to a
        /// road end succeeds, and an arm of another junction cannot take a road end that is already
        /// paired.
        /// </summary>
        [Fact]
        public void ConnectionPoints_PairBothWays_AndRefuseOwnJunctionOrTakenPoint()
        {
            IMARoadNetwork network = Host.Open();
            IMARoadConnnectionPoint roadEnd = (IMARoadConnnectionPoint)network.Roads.Item(0).ConnectionPoints.Item(1);
            IMAJunction junction = network.Junctions.Add(3);
            IMAJunctionConnnectionPoint arm = (IMAJunctionConnnectionPoint)junction.ConnectionPoints.Item(0);
            IMAJunctionConnnectionPoint sibling = (IMAJunctionConnnectionPoint)junction.ConnectionPoints.Item(1);
            IMAJunctionConnnectionPoint stranger = (IMAJunctionConnnectionPoint)network.Junctions.Add(3).ConnectionPoints.Item(0);

            // The refused call leaves no pairing behind.
            Assert.False(arm.ModifyAndConnect(sibling));
            Assert.Null(arm.CounterPart);
            Assert.True(arm.ModifyAndConnect(roadEnd));
            // Modify reshapes the arm; the junction itself stays where it is.
            Assert.Equal(0, junction.StartParameter.X, 6);
            Assert.True(arm.IsConsistent);
            // The road end already pairs with arm, so the other junction's arm is refused and the
            // existing pairing stays.
            Assert.False(stranger.MoveAndConnect(roadEnd));
            Assert.Null(stranger.CounterPart);
            Assert.Same(arm, roadEnd.CounterPart);
            // Disconnect from the road side also clears the arm's counterpart.
            roadEnd.Disconnect();
            Assert.Null(arm.CounterPart);
        }

        /// <summary>
        /// Removes a junction by object or by name; afterwards both the junction wrapper and its
        /// arm wrapper throw "Object is invalid.", and a second Remove returns false.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RemovedJunction_WrapperAndItsConnectionPointsThrowObjectIsInvalid(bool byName)
        {
            IMAJunctions junctions = Host.Open().Junctions;
            IMAJunction junction = junctions.Add(3);
            IMAJunctionConnnectionPoint arm = (IMAJunctionConnnectionPoint)junction.ConnectionPoints.Item(0);
            // byName picks the Remove overload that takes the junction's name instead of the
            // junction object.
            Assert.True(junctions.Remove(byName ? junction.Name : junction));
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => junction.Name).Message);
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => arm.IsConsistent).Message);
            Assert.False(junctions.Remove(junction));
        }

        /// <summary>
        /// Each refused value throws ArgumentOutOfRangeException and leaves the stored value:
        /// marker ID 1, V2X lane width 0 against 3.5, signal duration -1 against 30, grid points 1
        /// against 10, five lines against 1, and section type 5 against LinearTangent.
        /// </summary>
        [Fact]
        public void RefusedValues_ThrowArgumentOutOfRange_AndKeepTheStoredValue()
        {
            IMARoadNetwork network = Host.Open();
            IMAPositionMarkers markers = network.Roads.Item(0).PositionMarker;
            markers.Add();
            IMARoadPositionMarker marker = (IMARoadPositionMarker)markers.Add();
            // ID 1 belongs to the marker added just before, so the second marker keeps ID 2.
            Assert.Throws<ArgumentOutOfRangeException>(() => marker.ID = 1);
            Assert.Equal(2, marker.ID);

            IMAJunction junction = network.Junctions.Add(3);
            Assert.Throws<ArgumentOutOfRangeException>(() => junction.V2X.LaneWidth = 0);
            Assert.Equal(3.5, junction.V2X.LaneWidth, 6);
            IMAV2XSignal signal = (IMAV2XSignal)((IMAV2XSignalGroup)junction.V2X.TrafficLightController.SignalGroups.Add()).Signals.Add(30, TrafficLightPhaseType.Green);
            Assert.Throws<ArgumentOutOfRangeException>(() => signal.Duration = -1);
            Assert.Equal(30, signal.Duration, 6);

            IMALane lane = network.Roads.Item(0).LaneSections.Item(0).Lanes.ItemByLaneIndex(1);
            Assert.Throws<ArgumentOutOfRangeException>(() => lane.V2X.NumberOfGridPoints = 1);
            Assert.Equal(10, lane.V2X.NumberOfGridPoints);
            Assert.Throws<ArgumentOutOfRangeException>(() => lane.OuterLine.NumberOfLines = 5);
            Assert.Equal(1, lane.OuterLine.NumberOfLines);

            IMAJunctionNode node = (IMAJunctionNode)((IMAShapeLine)junction.Shapes.Add("Lateral").ActiveElement).Nodes.Item(0);
            Assert.Throws<ArgumentOutOfRangeException>(() => node.SectionType = (JunctionSectionTypesInternal)5);
            Assert.Equal(JunctionSectionTypesInternal.LinearTangent, node.SectionType);
        }

        /// <summary>
        /// After RemoveLastElement, a wrapper held for the removed Road 2 element throws "Object is
        /// invalid.".
        /// </summary>
        [Fact]
        public void RemovedRouteElement_HeldWrapperThrowsObjectIsInvalid()
        {
            IMARoute route = RoadJunctionRoad(out _).Routes.Add("R");
            Assert.True(route.AddElement(route.PossibleSuccessors.Item("Road 1")));
            Assert.True(route.AddElement(route.PossibleSuccessors.Item(0)));
            // Index 2 is Road 2, after Road 1 and the junction between them.
            IMARouteElement east = route.Route.Item(2);
            Assert.True(route.RemoveLastElement());
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => east.Name).Message);
        }

        /// <summary>
        /// Renaming a route to a name another route holds throws COMException "Name is not unique."
        /// and the old name stays.
        /// </summary>
        [Fact]
        public void RouteName_HeldByAnotherRoute_IsRefused()
        {
            IMARoutes routes = Host.Open().Routes;
            routes.Add("North");
            IMARoute south = routes.Add("South");
            Assert.Equal("Name is not unique.", Assert.Throws<COMException>(() => south.Name = "North").Message);
            Assert.Equal("South", south.Name);
        }

        /// <summary>
        /// Road 1 ends at arm 1 of a three-arm junction; Road 2 leaves at arm 2 and comes back at arm 3.
        /// </summary>
        private static IMARoadNetwork RoadJunctionRoad(out IMAJunction junction)
        {
            IMARoadNetwork network = Host.Open();
            IMARoad road1 = network.Roads.Item(0);
            IMARoad road2 = network.Roads.Add();
            junction = network.Junctions.Add(3);
            IMAConnectionPoints arms = junction.ConnectionPoints;
            // Arm 1 is moved onto Road 1's end, so the junction takes its place from the road.
            Assert.True(((IMAJunctionConnnectionPoint)arms.Item(0)).MoveAndConnect(road1.ConnectionPoints.Item(1)));
            // Road 2's start is moved to arm 2, so here the road moves to the junction.
            Assert.True(((IMARoadConnnectionPoint)road2.ConnectionPoints.Item(0)).MoveAndConnect(arms.Item(1)));
            // Road 2's end reaches arm 3 through ModifyAndConnect, which reshapes the road instead
            // of moving it again.
            Assert.True(((IMARoadConnnectionPoint)road2.ConnectionPoints.Item(1)).ModifyAndConnect(arms.Item(2)));
            return network;
        }

        private static string[] Names(IMARouteElements elements)
        {
            // Returns the route element names in enumeration order.
            return Items<IMARouteElement>(elements.GetEnumerator()).Select(element => element.Name).ToArray();
        }

        /// <summary>
        /// Walks a non-generic enumerator and casts each Current to T; an item of another type
        /// throws InvalidCastException at the cast.
        /// </summary>
        private static System.Collections.Generic.List<T> Items<T>(System.Collections.IEnumerator enumerator)
        {
            var items = new System.Collections.Generic.List<T>();
            while (enumerator.MoveNext())
            {
                items.Add((T)enumerator.Current);
            }
            return items;
        }
    }
}
