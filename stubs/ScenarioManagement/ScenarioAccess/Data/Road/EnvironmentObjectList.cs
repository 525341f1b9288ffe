// Stand-in for the host's road data model: the environment objects of one road or junction.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class EnvironmentObjectList
    {
        private readonly ObservableCollection<IEnvironmentObject> objects = new ObservableCollection<IEnvironmentObject>();

        public EnvironmentObjectList()
        {
            ReadOnlyObjectList = new ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>(objects);
        }

        public ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject> ReadOnlyObjectList { get; }

        /// <summary>
        /// Appends the object; an ID of 0 or one another object of the list has is replaced by the
        /// next free ID, and an object without a name is named after its ID. Returns the object
        /// added, or null for null or an object already in the list.
        /// </summary>
        public IEnvironmentObject Add(IEnvironmentObject environmentObject)
        {
            if (environmentObject == null || objects.Contains(environmentObject))
            {
                return null;
            }
            if (environmentObject.ID == 0 || objects.Any(item => item.ID == environmentObject.ID))
            {
                environmentObject.ID = objects.Count == 0 ? 1 : System.Math.Max(1, objects.Max(item => item.ID) + 1);
            }
            if (string.IsNullOrEmpty(environmentObject.Name))
            {
                environmentObject.Name = "Object" + environmentObject.ID;
            }
            objects.Add(environmentObject);
            return environmentObject;
        }

        /// <summary>
        /// Removes the object with the ID; false where the list holds none.
        /// </summary>
        public bool Delete(long id)
        {
            IEnvironmentObject environmentObject = objects.FirstOrDefault(item => item.ID == id);
            if (environmentObject == null)
            {
                return false;
            }
            return objects.Remove(environmentObject);
        }
    }
}
