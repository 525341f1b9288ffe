// Stand-in for the host's alias support: an alias variable bound to one data property.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport
{
    public class RoadDataPropertyReference : IRoadDataPropertyReference
    {
        public RoadDataPropertyReference(PropertyReferenceType type, string dataPropertyName, string aliasName = null)
        {
            Type = type;
            DataPropertyName = dataPropertyName;
            AliasName = aliasName;
        }

        public PropertyReferenceType Type { get; }

        public string DataPropertyName { get; }

        public string AliasName { get; }
    }
}
