// Stand-in for the host's road data model: the scenery kinds at a junction border.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum JunctionConnectionPointSceneryTypes
    {
        Adapt,
        Bridge,
        Cutting
    }
}
