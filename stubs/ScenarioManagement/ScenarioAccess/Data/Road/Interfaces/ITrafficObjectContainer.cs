// Stand-in for the host's road data model: an element that refers to a traffic object type by its path.
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ITrafficObjectContainer
    {
        ITrafficObject TrafficObject { get; }
    }
}
