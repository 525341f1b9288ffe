// Stand-in for the host's road data model: one signal (phase and duration) of a signal group.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IV2XSignal : IPropertyReferenceContainer
    {
        double Duration { get; set; }

        TrafficLightPhaseType Phase { get; set; }
    }
}
