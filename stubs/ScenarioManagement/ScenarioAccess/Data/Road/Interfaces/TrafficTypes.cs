// Stand-in for the host's road data model: right-hand or left-hand traffic.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum TrafficTypes
    {
        RHT,
        LHT
    }
}
