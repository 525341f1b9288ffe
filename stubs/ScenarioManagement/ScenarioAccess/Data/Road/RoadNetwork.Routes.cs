// Stand-in for the host's road data model: the network's routes know the network they belong to.
using System.Collections.Specialized;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadNetwork
    {
        private void RoutesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Route route in e.OldItems)
                {
                    if (!Routes.Contains(route))
                    {
                        route.Network = null;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (Route route in e.NewItems)
                {
                    route.Network = this;
                }
            }
        }
    }
}
