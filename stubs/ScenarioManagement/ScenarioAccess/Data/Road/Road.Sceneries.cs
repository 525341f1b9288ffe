// Stand-in for the host's road data model: the scenery sections of a road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        public EnvironmentSectionHandler EnvironmentSections { get; } = new EnvironmentSectionHandler();
    }
}
