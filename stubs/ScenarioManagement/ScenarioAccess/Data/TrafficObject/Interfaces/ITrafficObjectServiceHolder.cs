// Stand-in for the host's traffic object library: what the factory manager hands out for the traffic object service.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces
{
    public interface ITrafficObjectServiceHolder
    {
        ITrafficObjectService Instance { get; }
    }
}
