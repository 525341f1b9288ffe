/*
 * Exercises the road network automation interfaces end to end, mostly through networks opened by
 * Host.Open. The Job tests walk one feature area each: sceneries, environment objects, height and
 * slope profiles, and friction and texture surfaces. The remaining facts pin single rules, such as
 * rejected input leaving state unchanged, removed wrappers failing on access, and coordinate
 * conversions with traced numbers. OpenWithObjects builds a temporary folder of traffic object
 * files first, so tests that read available traffic object types see a known set. All tests share
 * one non-parallel collection, so their Open calls never overlap.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using RoadNetworkExample;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using Xunit;

namespace RoadNetworkTests
{
    // The host registers its traffic objects process-wide, so these tests must not overlap another Open.
    [CollectionDefinition(nameof(RoadsideJobsTests), DisableParallelization = true)]
    public class RoadsideJobsCollection
    {
    }

    /// <summary>
    /// Tests join the collection defined above, so xUnit runs them one at a time and never
    /// alongside another test in that collection.
    /// </summary>
    [Collection(nameof(RoadsideJobsTests))]
    public class RoadsideJobsTests
    {
        /// <summary>
        /// Convenience overload for object files whose content does not matter: each name is paired
        /// with an empty string and passed to the tuple overload.
        /// </summary>
        internal static IMARoadNetwork OpenWithObjects(params string[] objectFiles)
        {
            return OpenWithObjects(Array.ConvertAll(objectFiles, file => (file, string.Empty)));
        }

        /// <summary>
        /// Writes each given file under an "Objects" subfolder of a fresh temporary folder, then
        /// opens "net.xml" in that folder. Traffic object types are looked up relative to
        /// "Objects", so a file at "Cars/Van.osgb" later appears as "Cars/Van".
        /// </summary>
        private static IMARoadNetwork OpenWithObjects(params (string File, string Text)[] objectFiles)
        {
            // The "N" format gives 32 hex digits with no hyphens, so every call gets a distinct
            // folder and earlier runs cannot leak files into it.
            string folder = Path.Combine(Path.GetTempPath(), "roadnet-" + Guid.NewGuid().ToString("N"));
            foreach ((string file, string text) in objectFiles)
            {
                string path = Path.Combine(folder, "Objects", file);
                // Names may contain subfolders, such as Cars, and File.WriteAllText does not
                // create directories. CreateDirectory builds the whole chain and does nothing when
                // the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, text);
            }
            return RoadNetworkHost.Open(Path.Combine(folder, "net.xml"));
        }

        [Fact]
        public void Job08_Sceneries()
        {
            // A new road already holds one scenery, a highway at index 0. The later counts of 3
            // and 2 rely on this.
            IMARoadNetwork network = Host.Open();
            IMASceneries sceneries = network.Roads.Add().Sceneries;
            IMAScenery first = sceneries.Item(0);
            var highway = (IMAHighwayScenery)first.ActiveElement;
            highway.Length = 120;
            highway.GuardRail.Height = 0.75;
            Assert.Equal(0.75, highway.GuardRail.Height);

            IMAScenery town = sceneries.Add("Settlement");
            // InsertAfter(0) places the bridge at index 1, pushing the settlement added before it
            // to index 2. The bridge's S of 120 equals the length just set on the first scenery,
            // so a scenery inserted after another starts where that one ends.
            IMAScenery bridge = sceneries.InsertAfter(0, "Bridge");
            Assert.Equal(3, sceneries.Count);
            Assert.Same(bridge, sceneries.Item(1));
            Assert.Equal(120, ((IMABridgeScenery)bridge.ActiveElement).S);

            var city = (IMACityScenery)town.ActiveElement;
            city.StreetLights.Interval = 25;
            Assert.Equal(25, city.StreetLights.Interval);
            // BuildingType holds its own active element inside the city scenery. Each Activate
            // swaps it and returns the new element's wrapper.
            var urban = (IMACityUrbanScenery)city.BuildingType.Activate("Urban");
            urban.Sidewalk.Width = 2.5;
            Assert.Equal(2.5, urban.Sidewalk.Width);
            var rural = (IMACityRuralScenery)city.BuildingType.Activate("Rural");
            rural.Trees.Width = 10;
            Assert.Equal(10, rural.Trees.Width);
            Assert.IsAssignableFrom<IMACityMetroScenery>(city.BuildingType.Activate("Metro"));

            // Switching the first scenery's type keeps its length. The country road still reports
            // the 120 set on the highway.
            var country = (IMACountryRoadScenery)first.Activate("CountryRoad");
            Assert.Equal(120, country.Length);
            country.ReflectorPost.Interval = 50;
            Assert.Equal(50, country.ReflectorPost.Interval);
            var alley = (IMAAlleyScenery)first.Activate("Alley");
            alley.TreeLine.Interval = 8;
            Assert.Equal(8, alley.TreeLine.Interval);
            var batter = (IMABatterScenery)first.Activate("Batter");
            batter.Margin = 3;
            Assert.Equal(3, batter.Margin);
            Assert.IsAssignableFrom<IMACityScenery>(first.Activate("City"));

            // Removing the bridge shifts the settlement back from index 2 to index 1.
            Assert.True(sceneries.Remove(bridge));
            Assert.Equal(2, sceneries.Count);
            Assert.Same(town, sceneries.Item(1));

            // A junction added with 3 arms has 3 borders. Each border's scenery starts with an
            // adapt element.
            IMABorders borders = network.Junctions.Add(3).Borders;
            Assert.Equal(3, borders.Count);
            IMAJunctionScenery border = ((IMABorder)borders.Item(1)).Scenery;
            Assert.IsAssignableFrom<IMAJunctionSceneryAdapt>(border.ActiveElement);
            ((IMAJunctionSceneryBridge)border.Activate("Bridge")).Height = 5;
            Assert.Equal(5, ((IMAJunctionSceneryBridge)border.ActiveElement).Height);
            ((IMAJunctionSceneryBatter)border.Activate("Cutting")).Margin = 2;
            Assert.Equal(2, ((IMAJunctionSceneryBatter)border.ActiveElement).Margin);
        }

        [Fact]
        public void Job09_EnvironmentObjects()
        {
            // Two object files are provided, so the available-type list checked below has exactly
            // two entries.
            IMARoadNetwork network = OpenWithObjects(Path.Combine("Cars", "Van.osgb"), "Tree.osgb");
            IMARoadEnvironmentObjects objects = network.Roads.Add().Objects;
            var placed = (IMARoadEnvironmentObject)objects.Add(20, 1.5);
            Assert.Equal(20, placed.Position.S);
            Assert.Equal(1.5, placed.Position.D);
            // Setting an absolute coordinate switches the position over to absolute coordinates.
            placed.Position.AbsoluteX = 7;
            Assert.True(placed.Position.EnableAbsoluteCoordinates);
            // An object placed to the right of the road gets a negative lateral offset D. The test
            // expects -4.5 for a requested distance of 1.0.
            var beside = (IMARoadEnvironmentObject)objects.AddNextToRoad(30, 1.0, EnvironmentObjectSideInternal.Right);
            Assert.Equal(-4.5, beside.Position.D, 6);
            Assert.Equal(2, objects.Count);
            placed.LaneMapping = new[] { -1, 1 };
            // LaneMapping is written as an int array but read back as an object array, so the test
            // casts before comparing.
            Assert.Equal(new object[] { -1, 1 }, (object[])placed.LaneMapping);

            IMATrafficObjectTypes available = placed.TrafficObjectType.AvailableElements;
            Assert.Equal(2, available.Count);
            // Entries are paths relative to the Objects folder with the extension removed. Name
            // keeps only the last part ("Van"), while RelativePath keeps the subfolder.
            Assert.Equal(Path.Combine("Cars", "Van"), available.Item(0));
            // A freshly placed object has no traffic object type until one is activated.
            Assert.Null(placed.TrafficObjectType.ActiveElement);
            var van = (IMATrafficObjectType)placed.TrafficObjectType.Activate(available.Item(0));
            Assert.Equal("Van", van.Name);
            Assert.Equal(Path.Combine("Cars", "Van"), van.RelativePath);
            Assert.Same(van, placed.TrafficObjectType.ActiveElement);

            Assert.True(objects.Remove(placed));
            Assert.Equal(1, objects.Count);
            Assert.Same(beside, objects.Item(0));

            IMAJunctionEnvironmentObjects junctionObjects = network.Junctions.Add(3).Objects;
            var sign = (IMAJunctionEnvironmentObject)junctionObjects.Add(4, -2);
            // Junction objects take X and Y directly rather than road S and D.
            Assert.Equal(4, sign.Position.X);
            Assert.Equal(-2, sign.Position.Y);
            sign.Position.RelativeX = 1.5;
            Assert.Equal(1.5, sign.Position.RelativeX);
            Assert.Equal("Tree", ((IMATrafficObjectType)sign.TrafficObjectType.Activate("Tree")).Name);
            Assert.True(junctionObjects.Remove(sign));
            Assert.Equal(0, junctionObjects.Count);
        }

        [Fact]
        public void Job10_HeightAndSlope()
        {
            // The out parameter gives the network file's path. Its folder serves as a place to
            // write the exported profile.
            IMARoad road = Host.Open(out string filePath).Roads.Add();
            IMAHeightProfile heights = road.HeightProfile;
            // The profile starts with one point, so three inserts give 4. Points stay sorted by S
            // whatever the insert order: 50 lands at index 1 and the point at 100 at index 2.
            IMAHeightPoint top = heights.Insert(100, 4);
            heights.Insert(50, 2);
            heights.Insert(150, 0);
            Assert.Equal(4, heights.Count);
            Assert.Equal(50, heights.Item(1).S);
            Assert.Same(top, heights.Item(2));
            top.TransitionLength = 80;
            // The requested transition of 80 is not what takes effect. With neighbours 50 m away
            // on each side, the effective length is 50.
            Assert.Equal(50, top.ActualTransitionLength);
            Assert.True(heights.ReduceNumberOfPoints(0.01));
            Assert.Equal(3, heights.Count);
            string profileFile = Path.Combine(Path.GetDirectoryName(filePath), "height.txt");
            Assert.True(heights.ExportProfile(profileFile));
            Assert.True(heights.Remove(150.0));
            Assert.Equal(2, heights.Count);
            // Import replaces the profile rather than appending to it. The count returns to the
            // exported 3, not 2 + 3, and the point at 150 removed before is back.
            Assert.True(heights.ImportProfile(profileFile));
            Assert.Equal(3, heights.Count);
            Assert.Equal(150, heights.Item(2).S);

            IMALateralSlopeProfile slopes = road.LateralSlopeProfile;
            // A start point already exists, so the inserted point sits at index 1 and removing it
            // leaves 1.
            IMALateralSlopePoint slope = slopes.Insert(30, 0.04);
            Assert.Equal(0.04, slopes.Item(1).LateralSlope);
            Assert.True(slopes.Remove(slope));
            Assert.Equal(1, slopes.Count);

            IMAAdditionalHeightProfileSurfaces surfaces = road.Surface.AdditionalHeightProfile;
            var custom = (IMARoadCustomHeightMap)surfaces.Add(HeightBasedSurfaceTypes.CustomSurface);
            // The value grid has one row per D entry and one column per S entry: 2 rows by 3
            // columns here. So Values[1, 1] is the 0.2 in the second row.
            Assert.True(custom.Table.SetTable(new[] { 0.0, 5.0, 10.0 }, new[] { -1.0, 1.0 }, new double[,] { { 0, 0.1, 0 }, { 0, 0.2, 0 } }));
            Assert.Equal(new[] { 0.0, 5.0, 10.0 }, custom.Table.VectorS);
            Assert.Equal(0.2, custom.Table.Values[1, 1]);
            // Feeds the getters' own arrays back through the object-typed overload, checking that
            // a read-back table is accepted unchanged.
            Assert.True(custom.Table.SetTable((object)custom.Table.VectorS, (object)custom.Table.VectorD, (object)custom.Table.Values));
            var sine = (IMASinusoidalMap)surfaces.Add(HeightBasedSurfaceTypes.SinusoidalSurface);
            sine.ProfileLength = 20;
            sine.Length = 2;
            sine.Distance = 2;
            // Five profiles fit: a profile length of 20 divided by the length plus spacing of each
            // profile, 2 + 2, gives 5.
            Assert.Equal(5, sine.MaxProfileCount);
            sine.ProfileCount = 5;
            Assert.Equal(5, sine.ProfileCount);
            var trapezoid = (IMATrapezoidalMap)surfaces.Add(HeightBasedSurfaceTypes.TrapezoidalSurface);
            trapezoid.Angle = 45;
            trapezoid.Length = 0.4;
            trapezoid.Height = 0.5;
            // The reached height (0.2, checked to 9 digits) differs from the requested Height of
            // 0.5, so it follows from the angle and length rather than copying Height.
            Assert.Equal(0.2, trapezoid.HeightReached, 9);
            Assert.Equal(3, surfaces.Count);
            Assert.True(surfaces.Remove(sine));
            Assert.Equal(2, surfaces.Count);
        }

        [Fact]
        public void Job11_FrictionAndTexture()
        {
            IMARoadNetwork network = Host.Open();
            IMARoad road = network.Roads.Add();
            IMAFrictionSurfaces friction = road.Surface.Friction;
            var custom = (IMARoadCustomFrictionMap)friction.Add(FrictionBasedSurfaceTypes.CustomFrictionMap);
            custom.Width = 3;
            Assert.Equal(3, custom.Width);
            Assert.True(custom.Table.SetTable(new[] { 0.0, 10.0 }, new[] { -1.5, 1.5 }, new double[,] { { 0.9, 0.4 }, { 0.9, 0.4 } }));
            // Values[0, 1] reads the first D row at the second S column, the 0.4 entry.
            Assert.Equal(0.4, custom.Table.Values[0, 1]);
            Assert.Equal(CustomFrictionMapTypeInternal.Table, custom.CustomMapType);
            // A constant value replaces the table and switches the map type from Table to
            // ConstantFriction.
            Assert.True(custom.Table.SetConstantValue(0.7));
            Assert.Equal(CustomFrictionMapTypeInternal.ConstantFriction, custom.CustomMapType);
            var condition = (IMARoadSurfaceConditionMap)friction.Add(FrictionBasedSurfaceTypes.TireFrictionMap);
            condition.TireParameter = TireParameterTypesInternal.Winter;
            Assert.Equal(TireParameterTypesInternal.Winter, condition.TireParameter);
            Assert.Equal(2, friction.Count);
            Assert.True(friction.Remove(custom));
            Assert.Equal(1, friction.Count);

            IMATextureSurfaces textures = road.Surface.Texture;
            var texture = (IMARoadTextureMap)textures.Add();
            texture.Texture = TextureTypeInternal.Wet;
            texture.Orientation = TextureMapOrientationTypesInternal.Free;
            Assert.Equal(TextureTypeInternal.Wet, texture.Texture);
            Assert.Equal(TextureMapOrientationTypesInternal.Free, texture.Orientation);
            Assert.Equal(1, textures.Count);

            IMAJunction junction = network.Junctions.Add(3);
            var junctionTexture = (IMAJunctionTextureMap)junction.Surface.Texture.Add();
            junctionTexture.Length = 6;
            Assert.Equal(6, junctionTexture.Length);
            // For a junction, the Friction surface type returns a junction custom friction map. A
            // 1×1 table also sets the map type to Table.
            var junctionFriction = (IMAJunctionCustomFrictionMap)junction.Surface.Friction.Add(FrictionBasedSurfaceTypes.Friction);
            Assert.True(junctionFriction.Table.SetTable(new[] { 0.0 }, new[] { 0.0 }, new double[,] { { 0.3 } }));
            Assert.Equal(CustomFrictionMapTypeInternal.Table, junctionFriction.CustomMapType);

            // These single-value surface settings are separate from the map lists above and are
            // read back as set.
            road.RoadSurface.Friction = 0.6;
            junction.JunctionSurface.Friction = 0.5;
            Assert.Equal(0.6, road.RoadSurface.Friction);
            Assert.Equal(0.5, junction.JunctionSurface.Friction);
            road.RoadSurface.TireParameter = TireParameterTypesInternal.Winter;
            Assert.Equal(TireParameterTypesInternal.Winter, road.RoadSurface.TireParameter);
        }

        [Fact]
        public void Activate_ChangesTypeByNameAndNumber_AndUnknownTypeThrows()
        {
            IMARoadNetwork network = Host.Open();
            IMAScenery scenery = network.Roads.Add().Sceneries.Item(0);
            // Name lookup ignores case: "batter" activates the batter type. Activate also takes
            // the enum's integer value.
            Assert.IsAssignableFrom<IMABatterScenery>(scenery.Activate("batter"));
            Assert.IsAssignableFrom<IMABridgeScenery>(scenery.Activate((int)SceneryTypesInternal.Bridge));
            Assert.Throws<ArgumentOutOfRangeException>(() => scenery.Activate("Forest"));
            // ASAM exists in the enum but is refused here, just like an unknown name or the number
            // 99.
            Assert.Throws<ArgumentOutOfRangeException>(() => scenery.Activate((int)SceneryTypesInternal.ASAM));
            Assert.Throws<ArgumentOutOfRangeException>(() => scenery.Activate(99));
            // None of the three refused calls changed the active element, which is still the
            // bridge.
            Assert.IsAssignableFrom<IMABridgeScenery>(scenery.ActiveElement);

            IMAJunctionScenery border = ((IMABorder)network.Junctions.Add(3).Borders.Item(0)).Scenery;
            // For junction borders, the Cutting type is served by the batter interface.
            Assert.IsAssignableFrom<IMAJunctionSceneryBatter>(border.Activate((int)JunctionSceneryTypes.Cutting));
            // Spellings in the enum's raw prefixed style are not accepted as names.
            Assert.Throws<ArgumentOutOfRangeException>(() => border.Activate("eOPEN_FIELD"));
            Assert.IsAssignableFrom<IMAJunctionSceneryBatter>(border.ActiveElement);
        }

        [Fact]
        public void Table_RefusesGridNotMatchingItsVectors()
        {
            IMATable table = ((IMARoadCustomHeightMap)Host.Open().Roads.Add().Surface.AdditionalHeightProfile.Add(HeightBasedSurfaceTypes.CustomSurface)).Table;
            double[] vectorS = table.VectorS;
            // The grid is 3×2 but must be 2×3 (D rows by S columns). SetTable returns false and
            // keeps the old vector instance and grid shape.
            Assert.False(table.SetTable(new[] { 0.0, 5.0, 10.0 }, new[] { -1.0, 1.0 }, new double[3, 2]));
            Assert.Same(vectorS, table.VectorS);
            Assert.Equal(2, table.Values.GetLength(1));
        }

        [Fact]
        public void ReduceNumberOfPoints_KeepsPointsOutsideTolerance()
        {
            IMAHeightProfile heights = Host.Open().Roads.Add().HeightProfile;
            // With the start point at 0, the profile is 0, 25, 50 and 100. The point at 25 is 0.01
            // off the line, inside the tolerance, so it goes. The point at 50 is 0.0101 off, just
            // outside, so it stays.
            heights.Insert(100, 0);
            IMAHeightPoint within = heights.Insert(25, 0.01);
            heights.Insert(50, 0.0101);
            Assert.True(heights.ReduceNumberOfPoints(0.01));
            Assert.Equal(new[] { 0.0, 50.0, 100.0 }, new[] { heights.Item(0).S, heights.Item(1).S, heights.Item(2).S });
            // A second pass finds nothing to remove and reports false.
            Assert.False(heights.ReduceNumberOfPoints(0.01));
            // The wrapper for the dropped point is no longer usable and throws on access.
            Assert.Throws<COMException>(() => within.Height);
        }

        [Fact]
        public void UnknownTrafficObjectPath_LeavesTypeUnset()
        {
            var placed = (IMARoadEnvironmentObject)OpenWithObjects("Tree.osgb").Roads.Add().Objects.Add(10, 0);
            // An unknown path throws ArgumentException and leaves the active type as it was: first
            // still null, later still Tree.
            Assert.Throws<ArgumentException>(() => placed.TrafficObjectType.Activate("Bush"));
            Assert.Null(placed.TrafficObjectType.ActiveElement);
            placed.TrafficObjectType.Activate("Tree");
            Assert.Throws<ArgumentException>(() => placed.TrafficObjectType.Activate("Bush"));
            Assert.Equal("Tree", ((IMATrafficObjectType)placed.TrafficObjectType.ActiveElement).Name);
        }

        [Fact]
        public void RemovedSceneryAndObjectWrappers_ThrowObjectIsInvalid()
        {
            IMARoad road = Host.Open().Roads.Add();
            IMAScenery scenery = road.Sceneries.Add("Alley");
            var alley = (IMAAlleyScenery)scenery.ActiveElement;
            var highway = (IMAHighwayScenery)road.Sceneries.Item(0).ActiveElement;
            // Activating another type invalidates the previous active element, so the highway
            // wrapper taken above stops working as well.
            road.Sceneries.Item(0).Activate("Bridge");
            road.Sceneries.Remove(scenery);
            var placed = (IMARoadEnvironmentObject)road.Objects.Add(5, 0);
            IMARoadReferencePointAdvanced position = placed.Position;
            road.Objects.Remove(placed);

            // Each call touches a wrapper whose backing object is gone: a removed scenery, an
            // element of it, a replaced element, a removed object, and that object's position.
            // Every one must throw the same COMException message.
            foreach (Action call in new Action[] { () => _ = scenery.ActiveElement, () => _ = alley.TreeLine, () => _ = highway.GuardRail, () => _ = placed.Name, () => _ = position.S })
            {
                Assert.Equal("Object is invalid.", Assert.Throws<COMException>(call).Message);
            }
        }

        [Fact]
        public void TrafficObjectFile_GivesDynamicOrientationAndDescription()
        {
            // Object files are read as key=value lines. Dynamic, Orientation and Description map
            // to IsDynamic, Orientation and Comment. A file without these keys, such as the
            // tree's, gives false, 0 and an empty comment.
            var placed = (IMARoadEnvironmentObject)OpenWithObjects(("Van.osgb", "Dynamic=true\nOrientation=90\nDescription=Delivery van\n"), ("Tree.osgb", "mesh\n")).Roads.Add().Objects.Add(10, 0);
            var van = (IMATrafficObjectType)placed.TrafficObjectType.Activate("Van");
            Assert.Equal((true, 90.0, "Delivery van"), (van.IsDynamic, van.Orientation, van.Comment));
            placed.StreamID = 7;
            Assert.Equal(7, placed.StreamID);
            var tree = (IMATrafficObjectType)placed.TrafficObjectType.Activate("Tree");
            Assert.Equal((false, 0.0, string.Empty), (tree.IsDynamic, tree.Orientation, tree.Comment));
        }

        [Fact]
        public void FrictionMaps_HoldOneMapPerStartPointAndType()
        {
            IMAFrictionSurfaces friction = Host.Open().Roads.Add().Surface.Friction;
            var first = (IMARoadCustomFrictionMap)friction.Add(FrictionBasedSurfaceTypes.CustomFrictionMap);
            // Only one map of a given type may start at a given point. The duplicate Add throws
            // and the count stays 1.
            Assert.Throws<ArgumentException>(() => friction.Add(FrictionBasedSurfaceTypes.CustomFrictionMap));
            Assert.Equal(1, friction.Count);
            first.ReferencePoint.S = 20;
            // After the first map moves to S = 20, a new map of the same type no longer clashes
            // and can be added. Removing it leaves the first map's start point and index
            // untouched.
            Assert.True(friction.Remove(friction.Add(FrictionBasedSurfaceTypes.CustomFrictionMap)));
            Assert.Equal(20, first.ReferencePoint.S);
            Assert.Same(first, friction.Item(0));
        }

        [Fact]
        public void HeightMaps_RefusedAdd_ListStillFollowsItsMaps()
        {
            IMAAdditionalHeightProfileSurfaces surfaces = Host.Open().Roads.Add().Surface.AdditionalHeightProfile;
            var sine = (IMASinusoidalMap)surfaces.Add(HeightBasedSurfaceTypes.SinusoidalSurface);
            surfaces.Add(HeightBasedSurfaceTypes.CustomSurface);
            // After the refused Add, the list still tracks its two maps. Removing the sine map
            // leaves 1 and invalidates its wrapper.
            Assert.Throws<ArgumentException>(() => surfaces.Add(HeightBasedSurfaceTypes.CustomSurface));
            Assert.True(surfaces.Remove(sine));
            Assert.Equal(1, surfaces.Count);
            Assert.Equal("Object is invalid.", Assert.Throws<COMException>(() => sine.Height).Message);
        }

        [Fact]
        public void HeightPoint_SlopeAndGradientAreOneValue()
        {
            IMAHeightPoint point = Host.Open().Roads.Add().HeightProfile.Insert(50, 2);
            // Gradient is the percent form of Slope in degrees: 45° gives tan 45° × 100 = 100.
            // Setting a 10 % gradient gives atan(0.1) in degrees, about 5.71.
            point.Slope = 45;
            Assert.Equal(100, point.Gradient, 9);
            point.Gradient = 10;
            Assert.Equal(Math.Atan(0.1) * 180 / Math.PI, point.Slope, 9);
        }

        [Fact]
        public void StartParameter_ZAndLateralSlopeAngle_AreTheProfilesAtTheStart()
        {
            IMARoad road = Host.Open().Roads.Add();
            road.HeightProfile.Insert(0, 4.5);
            road.HeightProfile.Insert(50, 9);
            road.LateralSlopeProfile.Insert(0, 2);
            // Z and LateralSlopeAngle read back the profiles' values at S = 0: the height 4.5 and
            // the lateral slope 2.
            Assert.Equal(4.5, road.StartParameter.Z);
            Assert.Equal(2, road.StartParameter.LateralSlopeAngle);
        }

        [Fact]
        public void EnvironmentObjectPositions_FollowTheRoadAndTheJunctionReferencePoint()
        {
            IMARoadNetwork network = Host.Open();
            IMARoad road = network.Roads.Add();
            road.StartParameter.X = 10;
            road.StartParameter.TangentAngle = 90;
            IMARoadReferencePointAdvanced onRoad = ((IMARoadEnvironmentObject)road.Objects.Add(30, 2)).Position;
            // The expected values fit a start at (10, 0) heading along +Y, with positive D to the
            // left, that is toward -X. So S = 30, D = 2 maps to X = 10 - 2 = 8, Y = 30.
            Assert.Equal((8.0, 30.0), (Math.Round(onRoad.AbsoluteX, 9), Math.Round(onRoad.AbsoluteY, 9)));
            onRoad.AbsoluteX = 5;
            onRoad.AbsoluteY = 40;
            // The inverse on the same frame: Y = 40 gives S = 40, and X = 5, which is 5 left of
            // the road line at X = 10, gives D = 5.
            Assert.Equal((40.0, 5.0), (Math.Round(onRoad.S, 9), Math.Round(onRoad.D, 9)));

            IMAJunction junction = network.Junctions.Add(3);
            junction.StartParameter.X = 10;
            junction.StartParameter.AngleZ = 90;
            IMAJunctionEnvironmentObjectReferencePoint inJunction = ((IMAJunctionEnvironmentObject)junction.Objects.Add(10, 4)).Position;
            // The object at (10, 4) sits 4 along +Y from the junction origin (10, 0). Turned back
            // by the 90° AngleZ, this becomes relative (4, 0).
            Assert.Equal((4.0, 0.0), (Math.Round(inJunction.RelativeX, 9), Math.Round(inJunction.RelativeY, 9)));
            inJunction.RelativeY = 2;
            // Relative (4, 2) turned by 90° gives an offset of (-2, 4), so the absolute position
            // is (10 - 2, 0 + 4) = (8, 4).
            Assert.Equal((8.0, 4.0), (Math.Round(inJunction.X, 9), Math.Round(inJunction.Y, 9)));
        }
    }
}
