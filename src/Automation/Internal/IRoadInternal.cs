/*
 * Describes one road: lane counts for direct and oncoming traffic, its length and closed state,
 * and read-only access to its segments, sceneries, shapes, environment objects, height and lateral
 * slope profiles, lane sections, surface, position markers and start parameter.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadInternal
    {
        /// <summary>
        /// Closing goes through this bool-returning call, as RoadIsClosed has no setter.
        /// </summary>
        bool CloseRoad();
        IHeightProfileInternal HeightProfile { get; }
        ILaneSectionsInternal LaneSections { get; }
        ILateralSlopeProfileInternal LateralSlopeProfile { get; }
        double Length { get; }
        /// <summary>
        /// Lane counts are settable per direction, while Length is read-only.
        /// </summary>
        int NumberOfDirectLanes { get; set; }
        int NumberOfOncomingLanes { get; set; }
        IRoadEnvironmentObjectsInternal Objects { get; }
        IPositionMarkersInternal PositionMarker { get; }
        bool RoadIsClosed { get; }
        ISurfacePropertiesInternal RoadSurface { get; }
        ISceneriesInternal Sceneries { get; }
        ISegmentsInternal Segments { get; }
        IShapesInternal Shapes { get; }
        IStartParameterInternal StartParameter { get; }
    }
}
