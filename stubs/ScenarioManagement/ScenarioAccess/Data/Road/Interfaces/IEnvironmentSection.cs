// Stand-in for the host's road data model: an environment (scenery) section as the junction borders see it.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IEnvironmentSection : IPropertyReferenceContainer
    {
        EnvironmentSectionTypes Type { get; }
    }
}
