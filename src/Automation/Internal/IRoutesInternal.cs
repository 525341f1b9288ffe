/*
 * Route collection where Add takes a name, while Item and Remove take untyped values.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoutesInternal
    {
        IRouteInternal Add(string Name);
        int Count { get; }
        IEnumerator GetEnumerator();
        IRouteInternal Item(object Variable);
        bool Remove(object Value);
    }
}
