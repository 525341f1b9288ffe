/*
 * Environment object collection indexed by int, with Remove taking the object and returning bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IEnvironmentObjectsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(int Index);
        bool Remove(object TrafficObject);
    }
}
