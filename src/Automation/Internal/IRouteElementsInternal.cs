/*
 * Read-only collection of route elements, counted, enumerated and looked up by an untyped key.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRouteElementsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IRouteElementInternal Item(object Variable);
    }
}
