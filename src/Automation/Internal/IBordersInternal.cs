/*
 * Read-only border collection, enumerable and looked up by a loosely typed key.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBordersInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(Object Variable);
    }
}
