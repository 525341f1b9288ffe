// Stand-in for the host's traffic object library: the service that knows the available traffic objects.
using System.Collections.Generic;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces
{
    public interface ITrafficObjectService
    {
        /// <summary>
        /// The available traffic objects, each by its path relative to the Objects folder.
        /// </summary>
        IReadOnlyList<string> TrafficObjects { get; }

        /// <summary>
        /// Returns the traffic object at the given path ("Objects" + separator + relative path), or
        /// null for a path the service does not know.
        /// </summary>
        ITrafficObject GetTrafficObject(string path);
    }
}
