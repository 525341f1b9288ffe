// Stand-in for the host's road data model: the environment objects placed along a road or in a junction.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class RoadNetworkElement
    {
        private readonly EnvironmentObjectList environmentObjects = new EnvironmentObjectList();

        public ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject> ReadOnlyObjectList
        {
            get { return environmentObjects.ReadOnlyObjectList; }
        }

        /// <summary>
        /// Adds the object to the road or junction (see EnvironmentObjectList.Add); null where it is not taken.
        /// </summary>
        public IEnvironmentObject AddEnvironmentObject(IEnvironmentObject environmentObject)
        {
            return environmentObjects.Add(environmentObject);
        }

        public bool DeleteEnvironmentObject(long id)
        {
            return environmentObjects.Delete(id);
        }
    }
}
