// Stand-in for the host's road data model: an environment object placed on a road or in a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IEnvironmentObject
    {
        int ID { get; set; }

        string Name { get; set; }
    }
}
