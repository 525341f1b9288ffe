// Stand-in for the host's road data model: JunctionSceneryTypes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum JunctionSceneryTypes
    {
        Adapt,
        Bridge,
        Cutting,
        eOPEN_FIELD,
        eEMPTY_ENVIRONMENT,
        eOPEN_FIELD2
    }
}
