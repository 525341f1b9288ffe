// Stand-in for the host's road data model: a reference from an alias variable to a data property.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IRoadDataPropertyReference
    {
        PropertyReferenceType Type { get; }
    }
}
