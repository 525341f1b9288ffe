// Stand-in for the host's traffic object library: the holder the host registers with the factory manager.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject
{
    public partial class TrafficObjectServiceHolder : ITrafficObjectServiceHolder
    {
        public TrafficObjectServiceHolder(ITrafficObjectService instance)
        {
            Instance = instance;
        }

        public ITrafficObjectService Instance { get; set; }

        /// <summary>
        /// Resolves a traffic object path through the service the host registered; null where the
        /// host registered none or the service does not know the path.
        /// </summary>
        public static ITrafficObject Resolve(string path)
        {
            ITrafficObjectService service = FactoryManager.Instance.GetFactory<ITrafficObjectServiceHolder>()?.Instance;
            if (service == null || path == null)
            {
                return null;
            }
            return service.GetTrafficObject(path);
        }
    }
}
