/*
 * Lets an automation wrapper turn one of its own public property names into an alias on the data
 * object it wraps. AddAlias finds the property by reflection and reads the data-side name from its
 * DataPropertyName attribute. It then asks the IPropertyReferenceContainer to create the alias and
 * clears that name's references when creation fails. The container passed to the constructor is
 * the default target, and DisableElement drops it.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Reflection;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(false)]
    public abstract class AliasElement : ValidElement, Shared.Automation.Internal.IBaseAliasElementInternal
    {
        /// <summary>
        /// Default container for AddAlias(string). The constructor sets it and DisableElement sets
        /// it to null.
        /// </summary>
        private IPropertyReferenceContainer encapsulatedObject;

        protected AliasElement(IPropertyReferenceContainer encapsulatedObject)
        {
            this.encapsulatedObject = encapsulatedObject;
        }

        public virtual bool AddAlias(string PropertyName)
        {
            return AddAlias(PropertyName, this.encapsulatedObject);
        }

        internal bool AddAlias(string PropertyName, IPropertyReferenceContainer propertyReferenceContainer)
        {
            // A null mapping means the name has no attributed public property, so no alias is
            // attempted and the result is false.
            string propertyReference = MapProperty(PropertyName);

            return propertyReference == null ? false : AddAlias(propertyReference, PropertyName, propertyReferenceContainer);
        }

        /// <summary>
        /// Matches the runtime type's public instance properties by exact, case-sensitive name, so
        /// private explicit interface implementations are not found. For example, "X" on
        /// VectorAutomation yields "X", while "x" yields null.
        /// </summary>
        private string MapProperty(string propertyName)
        {
            var prop = GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).
                FirstOrDefault(propInfo => propInfo.Name.Equals(propertyName));
            if (prop != default)
            {
                var pName = prop.GetCustomAttribute<DataPropertyNameAttribute>();

                if (pName != null)
                    return pName.PropertyName;
            }

            return null;
        }

        internal bool AddAlias(string dataPropertyName, string propertyName, IPropertyReferenceContainer propertyReferenceContainer)
        {
            // The alias is created under the data-side name, with the wrapper's own property name
            // as the second argument and an empty string as the third.
            IRoadDataPropertyReference alias = propertyReferenceContainer.CreateNewAliasVariable(dataPropertyName, propertyName, string.Empty);

            // A null or Invalid result is treated as failure: every property reference under
            // dataPropertyName is removed from the container and false is returned.
            if (alias == null || alias.Type == PropertyReferenceType.Invalid)
            {
                propertyReferenceContainer.RemoveAllPropertyReferences(dataPropertyName);
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override void DisableElement()
        {
            this.encapsulatedObject = null;
        }
    }
}
