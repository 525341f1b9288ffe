// Stand-in for the host's road data model: an object whose properties can be published as aliases.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IPropertyReferenceContainer
    {
        IRoadDataPropertyReference CreateNewAliasVariable(string dataPropertyName, string aliasName, string description);

        void RemoveAllPropertyReferences(string dataPropertyName);
    }
}
