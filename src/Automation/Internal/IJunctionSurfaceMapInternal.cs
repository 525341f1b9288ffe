/*
 * Junction surface map with a settable name and get-only surface reference point.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionSurfaceMapInternal
    {
        string Name { get; set; }
        IJunctionReferencePointSurfaceInternal ReferencePoint { get; }
    }
}
