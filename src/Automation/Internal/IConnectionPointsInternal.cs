/*
 * Read-only connection point collection, enumerable and looked up by a loosely typed key.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IConnectionPointsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object Variable);
    }
}
