/*
 * Read-only path collection that is counted, enumerated and indexed by integer position.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRouteElementPathsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IRouteElementPathInternal Item(int Index);
    }
}
