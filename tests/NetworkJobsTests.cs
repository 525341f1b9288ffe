/*
 * Tests network-level automation: properties and aliases, save, reload and export, roads with
 * split, trim and close, segment geometry, calls from other threads, and how wrappers follow
 * changes to the underlying data. Most tests start from Host.Open, while the Rule_...Follow and
 * storage tests wrap a new RoadNetwork in RoadNetworkAutomation. The Follow tests edit that
 * network's data collections directly and check that the IMA collections mirror the new order and
 * that wrappers for replaced or removed items throw "Object is invalid.". AssertInvalid holds that
 * check, Names lists road names through the IMARoads enumerator, and Reset clears an
 * ObservableCollection and raises Reset through reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml.Linq;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using Xunit;

namespace RoadNetworkTests
{
    public class NetworkJobsTests
    {
        /// <summary>
        /// A fresh network is named "net" with today's long date as its creation date; settable
        /// properties read back, and AddAlias returns true the first time for TrafficType, false on
        /// a repeat and false for Name.
        /// </summary>
        [Fact]
        public void Job01_NetworkPropertiesAndAliases()
        {
            IMARoadNetwork net = Host.Open();
            Assert.Equal("net", net.Name);
            Assert.Equal(DateTime.Now.ToLongDateString(), net.CreationDate);

            net.Author = "Ann";
            net.Description = "Ring";
            net.TrafficType = TrafficTypeInternal.LHT;
            net.HeightProfileInterpolationType = HeightProfileInterpolationTypeInternal.Spline;
            net.LineInterpretationType = LineInterpretationTypes.Centered;
            net.LineLengthCalculationType = LineLengthCalculationType.Ly;

            Assert.Equal("Ann", net.Author);
            Assert.Equal("Ring", net.Description);
            Assert.Equal(TrafficTypeInternal.LHT, net.TrafficType);
            Assert.Equal(HeightProfileInterpolationTypeInternal.Spline, net.HeightProfileInterpolationType);
            Assert.Equal(LineInterpretationTypes.Centered, net.LineInterpretationType);
            Assert.Equal(LineLengthCalculationType.Ly, net.LineLengthCalculationType);
            Assert.True(net.AddAlias("TrafficType"));
            Assert.False(net.AddAlias("TrafficType"));
            Assert.False(net.AddAlias("Name"));
        }

        /// <summary>
        /// Save writes the network to the path Host.Open reported, with the author stored as an XML
        /// attribute.
        /// </summary>
        [Fact]
        public void Job02_Storage()
        {
            IMARoadNetwork net = Host.Open(out string path);
            string folder = Path.GetDirectoryName(path);
            net.Author = "Ann";
            Assert.True(net.Save());
            Assert.Equal("Ann", (string)XElement.Load(path).Attribute("Author"));

            string copy = Path.Combine(folder, "copy.xml");
            // SaveAs without overwrite writes a new file but throws Exception once that file
            // exists; with overwrite true it replaces it.
            net.SaveAs(copy, false);
            Assert.Equal("Ann", (string)XElement.Load(copy).Attribute("Author"));
            Assert.Throws<Exception>(() => net.SaveAs(copy, false));
            net.SaveAs(copy, true);

            // Download reloads the saved data, so the unsaved author change is dropped and the
            // saved author returns.
            net.Author = "Bob";
            Assert.True(net.Download());
            Assert.Equal("Ann", net.Author);

            string xodr = Path.Combine(folder, "net.xodr");
            // The OpenDRIVE export writes the author as the header vendor and one road element per
            // road, here Road 1 with length 100.
            Assert.True(net.Export(xodr, ExportTypesInternal.OpenDrive, false));
            XElement openDrive = XElement.Load(xodr);
            Assert.Equal("Ann", (string)openDrive.Element("header").Attribute("vendor"));
            Assert.Equal(new[] { "Road 1" }, openDrive.Elements("road").Select(r => (string)r.Attribute("name")));
            Assert.Equal(100, (double)openDrive.Element("road").Attribute("length"), 6);
        }

        /// <summary>
        /// Adds a road, edits it, splits it, trims both ends, closes it and removes the split-off
        /// part.
        /// </summary>
        [Fact]
        public void Job03_Roads()
        {
            IMARoadNetwork net = Host.Open();
            IMARoads roads = net.Roads;
            // A new road is named after its count: the second road becomes Road 2.
            IMARoad road = roads.Add();
            Assert.Equal("Road 2", road.Name);
            Assert.Equal(2, roads.Count);
            Assert.Same(road, roads.Item(1));
            Assert.Same(road, roads.Item("Road 2"));

            road.Name = "Main";
            road.Description = "east";
            road.NumberOfDirectLanes = 2;
            road.NumberOfOncomingLanes = 0;
            Assert.Equal(2, road.NumberOfDirectLanes);
            Assert.Equal(0, road.NumberOfOncomingLanes);
            Assert.Equal(100, road.Length, 6);

            // Splitting Main at 40 keeps the first 40 on Main and puts the remaining 60 into a new
            // Road 3, which copies the description and lane count.
            Assert.True(net.SeparateRoadAt(road, 40, 0));
            IMARoad tail = roads.Item(2);
            Assert.Equal("Road 3", tail.Name);
            Assert.Equal("east", tail.Description);
            Assert.Equal(2, tail.NumberOfDirectLanes);
            Assert.Equal(40, road.Length, 6);
            Assert.Equal(60, tail.Length, 6);
            // Trimming 10 off the start of Road 3 leaves 50 and moves its start forward to X 50.
            Assert.True(net.TrimRoadFromStart("Road 3", 10));
            Assert.Equal(50, tail.Length, 6);
            Assert.Equal(50, tail.StartParameter.X, 6);
            // Trimming 15 off the end of Main leaves 40 - 15 = 25, and its start stays at X 0.
            Assert.True(net.TrimRoadFromEnd(road, 15));
            Assert.Equal(25, road.Length, 6);
            Assert.Equal(0, road.StartParameter.X, 6);

            // The road with a second segment is still open until CloseRoad closes it.
            road.Segments.Add("Straight");
            Assert.False(road.RoadIsClosed);
            Assert.True(road.CloseRoad());
            Assert.True(road.RoadIsClosed);

            Assert.True(roads.Remove("Road 3"));
            Assert.Equal(new[] { "Road 1", "Main" }, Names(roads));
        }

        /// <summary>
        /// Builds a circular arc, a clothoid and a spline on the default road and checks lengths, S
        /// positions and absolute vectors.
        /// </summary>
        [Fact]
        public void Job04_RoadGeometry()
        {
            IMARoad road = Host.Open().Roads.Item(0);
            IMASegments segments = road.Segments;
            // Add appends and InsertAfter(0) goes to index 1, so the order is first segment,
            // clothoid, straight.
            IMASegment last = segments.Add("Straight");
            IMASegment middle = segments.InsertAfter(0, "Clothoid");
            Assert.Equal(3, segments.Count);
            Assert.Same(middle, segments.Item(1));
            Assert.Same(last, segments.Item(2));

            road.StartParameter.X = 10;
            road.StartParameter.Y = 5;
            road.StartParameter.TangentAngle = 90;
            Assert.Equal(90, road.StartParameter.TangentAngle);

            var circular = (IMACircular)segments.Item(0).Activate("Circular");
            circular.Radius = 50;
            circular.Angle = 90;
            // A 90-degree arc of radius 50 is 50 * pi / 2 = 25 pi long; starting at (10, 5)
            // heading 90 and turning left, it ends at (10 - 50, 5 + 50) = (-40, 55) with tangent
            // 180.
            Assert.Equal(25 * Math.PI, circular.Length, 6);
            Assert.Equal(10, circular.AbsoluteStartVector.X, 6);
            Assert.Equal(5, circular.AbsoluteStartVector.Y, 6);
            Assert.Equal(-40, circular.AbsoluteEndVector.X, 6);
            Assert.Equal(55, circular.AbsoluteEndVector.Y, 6);
            Assert.Equal(180, circular.AbsoluteEndVector.Tangent, 6);

            var clothoid = (IMAClothoid)middle.ActiveElement;
            clothoid.Length = 30;
            clothoid.Radius = 80;
            Assert.Equal(30, clothoid.Length, 6);
            Assert.Equal(80, clothoid.Radius, 6);
            // The clothoid's S is the length before it, the arc's 25 pi.
            Assert.Equal(25 * Math.PI, clothoid.S, 6);

            var spline = (IMASpline)last.Activate("Spline");
            // RelativeEndVector is live: setting X to 60 reshapes the spline, leaving Y 0, length
            // 60 and X coefficients B 60 and C 0.
            IMAVector end = spline.RelativeEndVector;
            end.X = 60;
            Assert.Equal(0, end.Y, 6);
            Assert.Equal(60, spline.Length, 6);
            Assert.Equal(60, spline.Parameters.X.B, 6);
            Assert.Equal(0, spline.Parameters.X.C, 6);
            // Road length is the sum of the segments: 25 pi + 30 + 60.
            Assert.Equal(25 * Math.PI + 90, road.Length, 6);

            Assert.True(segments.Remove(middle));
            Assert.Equal(2, segments.Count);
            // With the clothoid gone, the spline follows the arc directly, so its S drops back to
            // 25 pi.
            Assert.Equal(25 * Math.PI, spline.S, 6);
        }

        /// <summary>
        /// Sets and collection calls made on thread-pool threads through Task.Run reach the same
        /// data, and a wrapper removed on another thread throws "Object is invalid." there too.
        /// </summary>
        [Fact]
        public async Task Job16_CallsFromAnotherThread()
        {
            IMARoadNetwork net = Host.Open();
            IMARoad road = net.Roads.Item(0);
            await Task.Run(() => road.NumberOfDirectLanes = 3);
            Assert.Equal(3, road.NumberOfDirectLanes);
            Assert.Equal(3, await Task.Run(() => net.Roads.Item(0).NumberOfDirectLanes));

            IMARoad added = net.Roads.Add();
            Assert.True(await Task.Run(() => net.Roads.Remove(added)));
            COMException error = await Assert.ThrowsAsync<COMException>(() => Task.Run(() => added.Length));
            Assert.Equal("Object is invalid.", error.Message);
        }

        /// <summary>
        /// Removing a segment invalidates its IMASegment and its active element; removing the road
        /// also invalidates the road and its segment collection.
        /// </summary>
        [Fact]
        public void Rule_RemovedObjectsWrapperIsInvalid()
        {
            IMARoadNetwork net = Host.Open();
            IMARoad road = net.Roads.Add();
            IMASegments segments = road.Segments;
            IMASegment second = segments.Add("Straight");
            var straight = (IMAStraight)second.ActiveElement;

            Assert.True(segments.Remove(second));
            AssertInvalid(() => second.ActiveElement);
            AssertInvalid(() => straight.Length);
            Assert.True(net.Roads.Remove(road));
            AssertInvalid(() => road.Name);
            AssertInvalid(() => segments.Count);
        }

        [Fact]
        public void Rule_RoadsFollowTheDataCollection()
        {
            RoadNetwork network = new RoadNetwork();
            IMARoads roads = ((IMARoadNetwork)new RoadNetworkAutomation(network)).Roads;
            network.Roads.Add(new Road { Name = "B" });
            // The data starts with Road 1; Add B and Insert A at 0 give A, Road 1, B, and Move(0,
            // 2) gives Road 1, B, A, which the wrappers mirror.
            network.Roads.Insert(0, new Road { Name = "A" });
            network.Roads.Move(0, 2);
            Assert.Equal(new[] { "Road 1", "B", "A" }, Names(roads));

            IMARoad b = roads.Item("B");
            // Replacing index 1 invalidates B's wrapper, and Item(1) then returns a wrapper for C.
            network.Roads[1] = new Road { Name = "C" };
            AssertInvalid(() => b.Name);
            IMARoad c = roads.Item(1);
            Assert.Equal("C", c.Name);

            // RemoveAt(1) drops C, invalidates its wrapper and leaves Road 1, A.
            network.Roads.RemoveAt(1);
            AssertInvalid(() => c.Name);
            Assert.Equal(new[] { "Road 1", "A" }, Names(roads));

            IMARoad first = roads.Item(0);
            // A Reset invalidates every existing wrapper, and the collection then mirrors only the
            // road added afterwards.
            Reset(network.Roads);
            network.Roads.Add(new Road { Name = "D" });
            AssertInvalid(() => first.Name);
            Assert.Equal(new[] { "D" }, Names(roads));
        }

        [Fact]
        public void Rule_SegmentsFollowTheDataCollection()
        {
            RoadNetwork network = new RoadNetwork();
            SegmentHandler data = network.Roads[0].Segments;
            IMASegments segments = ((IMARoadNetwork)new RoadNetworkAutomation(network)).Roads.Item(0).Segments;
            // The data starts with one straight; Add clothoid and Insert circular at 0 give
            // circular, straight, clothoid, and Move(0, 2) gives straight, clothoid, circular.
            data.Add(new Clothoid());
            data.Insert(0, new Circular());
            data.Move(0, 2);
            Assert.Equal(3, segments.Count);
            Assert.IsAssignableFrom<IMAStraight>(segments.Item(0).ActiveElement);
            Assert.IsAssignableFrom<IMAClothoid>(segments.Item(1).ActiveElement);
            Assert.IsAssignableFrom<IMACircular>(segments.Item(2).ActiveElement);

            // A replaced segment keeps its IMASegment; only the old active element goes.
            IMASegment second = segments.Item(1);
            var clothoid = (IMAClothoid)second.ActiveElement;
            data[1] = new Spline();
            Assert.IsAssignableFrom<IMASpline>(second.ActiveElement);
            AssertInvalid(() => clothoid.Length);

            IMASegment third = segments.Item(2);
            // Removing the last data segment invalidates its IMASegment and the count drops to 2.
            data.RemoveAt(2);
            AssertInvalid(() => third.ActiveElement);
            Assert.Equal(2, segments.Count);

            IMASegment first = segments.Item(0);
            // After Reset and one Add only a clothoid remains, and the wrapper taken before the
            // Reset throws.
            Reset(data);
            data.Add(new Clothoid());
            AssertInvalid(() => first.ActiveElement);
            Assert.Equal(1, segments.Count);
            Assert.IsAssignableFrom<IMAClothoid>(segments.Item(0).ActiveElement);
        }

        /// <summary>
        /// A RoadNetworkAutomation built directly over a new RoadNetwork cannot store: SaveAs
        /// throws and writes no file, and Save and Download return false.
        /// </summary>
        [Fact]
        public void Rule_StorageWithoutHandler()
        {
            IMARoadNetwork net = new RoadNetworkAutomation(new RoadNetwork());
            // A unique temp name so the file check cannot see a file left by another run.
            string path = Path.Combine(Path.GetTempPath(), "roadnet-" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.Throws<Exception>(() => net.SaveAs(path, true));
            Assert.False(File.Exists(path));
            Assert.False(net.Save());
            Assert.False(net.Download());
        }

        [Fact]
        public void Rule_ExportRefusals()
        {
            IMARoadNetwork net = Host.Open(out string path);
            Assert.True(net.Save());
            string target = Path.Combine(Path.GetDirectoryName(path), "out");
            // A file with known text shows whether a refused export touched it.
            File.WriteAllText(target + ".xodr", "old");

            Assert.False(net.Export(target + ".xodr", ExportTypesInternal.OpenDrive, false));
            // A target without extension is refused the same way, so .xodr is added before the
            // existence check; with overwrite true the file is replaced by an OpenDRIVE document.
            Assert.False(net.Export(target, ExportTypesInternal.OpenDrive, false));
            Assert.Equal("old", File.ReadAllText(target + ".xodr"));
            Assert.True(net.Export(target, ExportTypesInternal.OpenDrive, true));
            Assert.Equal("OpenDRIVE", XElement.Load(target + ".xodr").Name.LocalName);

            string other = Path.Combine(Path.GetDirectoryName(path), "other.xodr");
            // Export type 1 returns false and writes nothing, even with overwrite set.
            Assert.False(net.Export(other, (ExportTypesInternal)1, true));
            Assert.False(File.Exists(other));
        }

        /// <summary>
        /// AddAlias on nested objects: the start parameter accepts TangentAngle but not Z, and the
        /// spline's Y parameters accept C but not A.
        /// </summary>
        [Fact]
        public void Rule_AddAliasRedirectedToOtherData()
        {
            IMARoad road = Host.Open().Roads.Item(0);
            Assert.True(road.StartParameter.AddAlias("TangentAngle"));
            Assert.False(road.StartParameter.AddAlias("Z"));

            var spline = (IMASpline)road.Segments.Item(0).Activate("Spline");
            Assert.True(spline.Parameters.Y.AddAlias("C"));
            Assert.False(spline.Parameters.Y.AddAlias("A"));
        }

        /// <summary>
        /// Rejected setter values throw ArgumentOutOfRangeException and keep the stored value:
        /// length -5 leaves 100, and lane counts 11 and -1 leave 1.
        /// </summary>
        [Fact]
        public void Rule_SetterThrowsWhenValueNotTaken()
        {
            IMARoad road = Host.Open().Roads.Item(0);
            var straight = (IMAStraight)road.Segments.Item(0).ActiveElement;
            Assert.Throws<ArgumentOutOfRangeException>(() => straight.Length = -5);
            Assert.Equal(100, straight.Length, 6);

            Assert.Throws<ArgumentOutOfRangeException>(() => road.NumberOfDirectLanes = 11);
            Assert.Throws<ArgumentOutOfRangeException>(() => road.NumberOfOncomingLanes = -1);
            Assert.Equal(1, road.NumberOfDirectLanes);
            Assert.Equal(1, road.NumberOfOncomingLanes);
        }

        [Fact]
        public void Rule_SegmentTypeByNameAndNumber()
        {
            IMASegments segments = Host.Open().Roads.Item(0).Segments;
            IMASegment segment = segments.Item(0);
            object straight = segment.ActiveElement;

            // Activate by name ignores case and replaces the active element, which invalidates the
            // wrapper of the previous straight.
            Assert.IsAssignableFrom<IMAClothoid>(segment.Activate("clothoid"));
            AssertInvalid(() => ((IMAStraight)straight).Length);
            Assert.IsAssignableFrom<IMACircular>(segment.Activate((int)SegmentTypesInternal.Circular));
            object spline = segment.Activate((int)SegmentTypesInternal.Spline);
            Assert.IsAssignableFrom<IMASpline>(spline);
            // Activating the type already active returns the same element object, by name or by
            // number.
            Assert.Same(spline, segment.Activate("Spline"));
            Assert.Same(spline, segment.ActiveElement);

            // An unknown name, the Spiral number and 99 each throw, and the spline stays active.
            Assert.Throws<ArgumentOutOfRangeException>(() => segment.Activate("Bogus"));
            Assert.Throws<ArgumentOutOfRangeException>(() => segment.Activate((int)SegmentTypesInternal.Spiral));
            Assert.Throws<ArgumentOutOfRangeException>(() => segment.Activate(99));
            Assert.Same(spline, segment.ActiveElement);

            // Add also takes a type number; the refused name adds nothing, so the count is 2.
            Assert.IsAssignableFrom<IMAClothoid>(segments.Add((int)SegmentTypesInternal.Clothoid).ActiveElement);
            Assert.Throws<ArgumentOutOfRangeException>(() => segments.Add("Bogus"));
            Assert.Equal(2, segments.Count);
        }

        /// <summary>
        /// For each type name of a kind, creates an element, reads its Type, or the line property's
        /// Preset, checks that it names the requested type, and creates again from that value's
        /// text to check the same class comes back.
        /// </summary>
        [Theory]
        [InlineData("segment", "Straight", "Circular", "Clothoid", "Spline")]
        [InlineData("line", "Solid", "Dash", "Bicolor")]
        [InlineData("preset", "LinePresetsInternalSingleSolid", "LinePresetsInternalSingleSolidDouble", "LinePresetsInternalSingleSolidDoubled",
            "LinePresetsInternalSingleSolidBroken", "LinePresetsInternalSingleBroken", "LinePresetsInternalSingleBrokenDouble",
            "LinePresetsInternalSingleDashed", "LinePresetsInternalSingleDashedDouble", "LinePresetsInternalPlain")]
        [InlineData("scenery", "Highway", "CountryRoad", "Alley", "Bridge", "Batter", "City")]
        [InlineData("building", "Metro", "Urban", "Rural")]
        [InlineData("junction scenery", "Adapt", "Bridge", "Cutting")]
        [InlineData("shape", "Line", "ContinuousObject", "RepeatingObject", "TrajectoryObject")]
        [InlineData("geometry", "GuardRail", "ConcreteBarrier", "RedAndWhiteBarrier", "YellowBarrier", "CustomGeometry")]
        [InlineData("road heights", "CustomHeightSurface", "HeightSine", "Trapezoid")]
        [InlineData("junction heights", "CustomSurface")]
        [InlineData("road friction", "Friction", "TireModel")]
        [InlineData("junction friction", "CustomFrictionMap", "TireFrictionMap")]
        public void Rule_TypeReadsBackWhatWasActivatedOrAdded(string kind, params string[] names)
        {
            // Each call on a network of its own: a road or junction holds one map of a kind at a start point.
            object Make(string name)
            {
                IMARoadNetwork network = Host.Open();
                IMARoad road = network.Roads.Item(0);
                IMAJunction junction = network.Junctions.Add(3);
                IMALineProperty outer = road.LaneSections.Item(0).Lanes.ItemByLaneIndex(-1).OuterLine;
                // Maps a type name to a new element: method groups bind the Activate overloads
                // that take a string, and the other kinds parse the name into their enum first;
                // the preset case returns the line property itself.
                Func<string, object> make = kind switch
                {
                    "segment" => road.Segments.Item(0).Activate,
                    "line" => name => outer.Lines.Item(0).Activate(Enum.Parse<LineTypesInternal>(name)),
                    "preset" => name => { outer.Preset = Enum.Parse<LinePresetsInternal>(name); return outer; },
                    "scenery" => road.Sceneries.Item(0).Activate,
                    "building" => ((IMACityScenery)road.Sceneries.Item(0).Activate("City")).BuildingType.Activate,
                    "junction scenery" => ((IMABorder)junction.Borders.Item(1)).Scenery.Activate,
                    "shape" => road.Shapes.Add("Line").Activate,
                    "geometry" => ((IMAShapeContinuousObject)road.Shapes.Add("Continuous").ActiveElement).Geometry.Activate,
                    "road heights" => name => road.Surface.AdditionalHeightProfile.Add(Enum.Parse<HeightBasedSurfaceTypes>(name)),
                    "junction heights" => name => junction.Surface.AdditionalHeightProfile.Add(Enum.Parse<HeightBasedSurfaceTypes>(name)),
                    "road friction" => name => road.Surface.Friction.Add(Enum.Parse<FrictionBasedSurfaceTypes>(name)),
                    _ => name => junction.Surface.Friction.Add(Enum.Parse<FrictionBasedSurfaceTypes>(name)),
                };
                return make(name);
            }

            foreach (string name in names)
            {
                object made = Make(name);
                // Type is read through reflection from the first IMA interface that declares a
                // Type property, since the element classes differ by kind.
                object type = made is IMALineProperty outer ? outer.Preset : made.GetType().GetInterfaces()
                    .First(i => i.Name.StartsWith("IMA") && i.GetProperty("Type") != null).GetProperty("Type").GetValue(made);
                // The name parsed into the enum of the Type value must equal that value.
                Assert.Equal(Enum.Parse(type.GetType(), name), type);
                // Creating again from type.ToString() must give an object of the same class,
                // closing the round trip.
                Assert.IsType(made.GetType(), Make(type.ToString()));
            }
        }

        /// <summary>
        /// Expects a COMException with the message "Object is invalid.".
        /// </summary>
        private static void AssertInvalid(Func<object> call)
        {
            COMException error = Assert.Throws<COMException>(call);
            Assert.Equal("Object is invalid.", error.Message);
        }

        /// <summary>
        /// Collects road names in collection order by enumerating IMARoads with foreach.
        /// </summary>
        private static string[] Names(IMARoads roads)
        {
            List<string> names = new List<string>();
            foreach (IMARoad road in roads)
            {
                names.Add(road.Name);
            }
            return names.ToArray();
        }

        // The stand-in collections refuse Clear, so Reset is raised the way Clear raises it.
        private static void Reset<T>(ObservableCollection<T> collection)
        {
            ((IList<T>)typeof(Collection<T>).GetProperty("Items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(collection)).Clear();
            // Clearing the protected Items list skips ClearItems; the event is then raised by
            // invoking the protected OnCollectionChanged overload, picked by its parameter type,
            // with a Reset argument.
            typeof(ObservableCollection<T>).GetMethod("OnCollectionChanged", BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(NotifyCollectionChangedEventArgs) })
                .Invoke(collection, new object[] { new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset) });
        }
    }
}
