// Stand-in for the host's traffic object library: one traffic object type (a model that can be placed).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces
{
    public interface ITrafficObject
    {
        string Name { get; }

        string Description { get; }

        string Path { get; }

        string DAEPath { get; }

        double Orientation { get; }

        int SimulationID { get; }

        bool Dynamic { get; }
    }
}
