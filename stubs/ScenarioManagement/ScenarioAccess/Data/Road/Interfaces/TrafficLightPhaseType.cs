// Stand-in for the host's road data model: the phase a traffic light signal shows.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum TrafficLightPhaseType
    {
        Green
    }
}
