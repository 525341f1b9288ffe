/*
 * Connection point on a road with a read-only position and a read-only kind: reference, position
 * or end.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadConnectionPointInternal
    {
        IRoadReferencePointConnectionPointInternal Position { get; }
        RoadConnectionPointTypeInternal Type { get; }
    }
}
