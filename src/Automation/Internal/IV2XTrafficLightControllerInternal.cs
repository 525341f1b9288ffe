/*
 * Traffic light controller exposing only its read-only signal groups.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XTrafficLightControllerInternal
    {
        IV2XSignalGroupsInternal SignalGroups { get; }
    }
}
