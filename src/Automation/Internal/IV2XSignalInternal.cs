/*
 * One signal step, with a settable duration and traffic light phase.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XSignalInternal
    {
        double Duration { get; set; }
        TrafficLightPhaseType Phase { get; set; }
    }
}
