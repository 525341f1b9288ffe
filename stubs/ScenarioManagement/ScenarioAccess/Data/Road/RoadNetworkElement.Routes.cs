// Stand-in for the host's road data model: how routes tell roads and junctions apart.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class RoadNetworkElement
    {
        /// <summary>
        /// An ID derived from the name, which is unique in the network.
        /// </summary>
        public string IDFromName
        {
            get { return Name; }
        }
    }
}
