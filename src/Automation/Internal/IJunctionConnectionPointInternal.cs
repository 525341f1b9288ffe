/*
 * Junction connection point exposing a get-only junction reference position.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionConnectionPointInternal
    {
        IJunctionReferencePointConnectionPointInternal Position { get; }
    }
}
