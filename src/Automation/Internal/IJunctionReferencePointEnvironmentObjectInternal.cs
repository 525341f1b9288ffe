/*
 * Environment object junction reference marker with no members.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionReferencePointEnvironmentObjectInternal
    {
    }
}
