// Stand-in for the host's road data model: the settlement kinds of a town section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum ESSettlementTypes
    {
        Metro,
        Urban,
        Rural,
        Uninhabited,
        Village,
        City
    }
}
