/*
 * Represents a whole road network: metadata, its roads, junctions, routes, user signals and V2X
 * properties, network-wide settings for height profile interpolation, line interpretation, line
 * length calculation and traffic type, and operations to save, export, download, split and trim
 * roads. Save, Download, Export and the road edits return a bool, while SaveAs returns nothing.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadNetworkInternal
    {
        string Author { get; set; }
        string CreationDate { get; }
        string Description { get; set; }
        bool Download();
        bool Export(string Path, ExportTypesInternal Type, bool OverwriteExisting);
        HeightProfileInterpolationTypeInternal HeightProfileInterpolationType { get; set; }
        IJunctionsInternal Junctions { get; }
        LineInterpretationTypes LineInterpretationType { get; set; }
        LineLengthCalculationType LineLengthCalculationType { get; set; }
        /// <summary>
        /// Name has no setter here, unlike Author and Description.
        /// </summary>
        string Name { get; }
        IRoadsInternal Roads { get; }
        IRoutesInternal Routes { get; }
        bool Save();
        void SaveAs(string FileName, bool OverwriteExisting);
        /// <summary>
        /// SeparateRoadAt and both trim calls take the road as an untyped value.
        /// </summary>
        bool SeparateRoadAt(object value, double s, double offset);
        TrafficTypeInternal TrafficType { get; set; }
        bool TrimRoadFromEnd(object value, double length);
        bool TrimRoadFromStart(object value, double length);
        IUserSignalsInternal UserSignals { get; }
        IRoadNetworkV2XPropertiesInternal V2X { get; }
    }
}
