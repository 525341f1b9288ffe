// Stand-in for the host's road data model: the common part of the items of a scenery section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ESBaseItem : PropertyReferenceContainer
    {
        public bool Enabled { get; set; }
    }
}
