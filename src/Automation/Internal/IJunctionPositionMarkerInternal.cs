/*
 * Junction position marker exposing a get-only basic reference position.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionPositionMarkerInternal
    {
        IJunctionReferencePointBasicInternal Position { get; }
    }
}
