// Stand-in for the host's road data model: whether traffic enters or leaves a junction at a border.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum BorderTypes
    {
        Entry,
        Exit
    }
}
