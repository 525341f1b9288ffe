/*
 * Top-level road network contract. It holds editable metadata and interpretation settings, and
 * read-only collections of junctions, roads, routes and user signals with V2X properties. It can
 * save, download, export, and split or trim a road.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadNetwork
    {
        string Author { get; set; }
        string CreationDate { get; }
        string Description { get; set; }
        HeightProfileInterpolationTypeInternal HeightProfileInterpolationType { get; set; }
        IMAJunctions Junctions { get; }
        LineInterpretationTypes LineInterpretationType { get; set; }
        LineLengthCalculationType LineLengthCalculationType { get; set; }
        IMARoads Roads { get; }
        IMARoutes Routes { get; }
        TrafficTypeInternal TrafficType { get; set; }
        IMAUserSignals UserSignals { get; }
        IMARoadNetworkV2XProperties V2X { get; }
        bool AddAlias(string PropertyName);
        bool Download();
        bool Export(string Path, ExportTypesInternal Type, bool OverwriteExisting);
        /// <summary>
        /// Save and Export report their outcome as a bool, while SaveAs returns void and takes an
        /// overwrite flag.
        /// </summary>
        bool Save();
        void SaveAs(string FileName, bool OverwriteExisting);
        /// <summary>
        /// The road to split or trim is passed as an untyped object, with a position or length as a
        /// double.
        /// </summary>
        bool SeparateRoadAt(object value, double s, double offset);
        bool TrimRoadFromEnd(object value, double length);
        bool TrimRoadFromStart(object value, double length);
        string Name { get; }
    }
}
