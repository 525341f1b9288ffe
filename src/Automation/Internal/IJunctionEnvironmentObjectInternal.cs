/*
 * Junction environment object exposing a get-only junction reference position.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionEnvironmentObjectInternal
    {
        IJunctionReferencePointEnvironmentObjectInternal Position { get; }
    }
}
