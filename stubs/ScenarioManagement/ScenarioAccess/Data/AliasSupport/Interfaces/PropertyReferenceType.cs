// Stand-in for the host's alias support: the kind of a property reference.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces
{
    public enum PropertyReferenceType
    {
        Invalid,
        Alias
    }
}
