// Stand-in for the host's road data model: the lanes of a lane section, keyed by lane index.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ILanesHandler<TKey, TItem> : IEnumerable<TItem>, INotifyCollectionChanged
    {
        int NrOfLeftLanes { get; }

        int NrOfRightLanes { get; }
    }
}
