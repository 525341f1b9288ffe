/*
 * Junction with borders, shapes, a junction surface, environment objects, position markers, start
 * parameter and V2X settings. Its reference point is changed through MoveReferencePoint with X and
 * Y or through FindValidReferencePoint, both returning bool. AdaptProperties sits alongside an
 * AutomaticAdaptionEnabled switch, and IsConsistent is get-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionInternal
    {
        void AdaptProperties();
        bool AutomaticAdaptionEnabled { get; set; }
        IBordersInternal Borders { get; }
        bool FindValidReferencePoint();
        bool IsConsistent { get; }
        ISurfacePropertiesInternal JunctionSurface { get; }
        bool MoveReferencePoint(double X, double Y);
        IJunctionEnvironmentObjectsInternal Objects { get; }
        IPositionMarkersInternal PositionMarker { get; }
        IJunctionReferencePointInternal ReferencePoint { get; }
        IShapesInternal Shapes { get; }
        IJunctionStartParameterInternal StartParameter { get; }
        IJunctionV2XPropertiesInternal V2X { get; }
    }
}
