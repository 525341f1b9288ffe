/*
 * Named surface map placed by a read-only basic reference point.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadSurfaceMapInternal
    {
        string Name { get; set; }
        IRoadReferencePointBasicInternal ReferencePoint { get; }
    }
}
