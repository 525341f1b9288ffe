// Stand-in for the host's alias support: the base of the data objects whose properties scripts may
// publish as alias variables.
using System.Collections.Generic;
using System.Reflection;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport
{
    public abstract class PropertyReferenceContainer : IPropertyReferenceContainer
    {
        private readonly List<RoadDataPropertyReference> propertyReferences = new List<RoadDataPropertyReference>();

        /// <summary>
        /// Records an alias for a public property of this object; for a name that is no such property,
        /// or an alias name already recorded, the reference is invalid and nothing is recorded.
        /// </summary>
        public IRoadDataPropertyReference CreateNewAliasVariable(string dataPropertyName, string aliasName, string description)
        {
            if (GetType().GetProperty(dataPropertyName, BindingFlags.Public | BindingFlags.Instance) == null
                || propertyReferences.Exists(reference => reference.AliasName == aliasName))
            {
                return new RoadDataPropertyReference(PropertyReferenceType.Invalid, dataPropertyName);
            }

            RoadDataPropertyReference reference = new RoadDataPropertyReference(PropertyReferenceType.Alias, dataPropertyName, aliasName);
            propertyReferences.Add(reference);
            return reference;
        }

        public void RemoveAllPropertyReferences(string dataPropertyName)
        {
            propertyReferences.RemoveAll(reference => reference.DataPropertyName == dataPropertyName);
        }
    }
}
