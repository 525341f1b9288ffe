// Stand-in for the host's road data model: the kinds of environment (scenery) sections.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum EnvironmentSectionTypes
    {
        Scenery,
        JunctionScenery,
        PredefinedScenery,
        SplinedScenery,
        LRFScenery,
        DefaultScenery,
        Alley,
        Highway,
        CountryRoad,
        Bridge,
        Batter,
        Town,
        PredefinedSettlement,
        Settlement,
        EmptyEnvironment,
        OpenField,
        Adapt
    }
}
