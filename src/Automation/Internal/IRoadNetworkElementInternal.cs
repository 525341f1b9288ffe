/*
 * Shared contract of a road network element, whose type is either road or junction: author, name
 * and description, a read-only creation date string, connection points, surfaces, and a reset of
 * lane links to their default.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadNetworkElementInternal
    {
        string Author { get; set; }
        IConnectionPointsInternal ConnectionPoints { get; }
        string CreationDate { get; }
        string Description { get; set; }
        string Name { get; set; }
        void ResetLaneLinksToDefault();
        ISurfacesInternal Surface { get; }
        RoadNetworkElementTypesInternal Type { get; }
    }
}
