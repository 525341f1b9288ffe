/*
 * Road collection that can be counted, enumerated, looked up and removed from by untyped values,
 * with Add returning an IRoadInternal.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadsInternal
    {
        IRoadInternal Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        IRoadInternal Item(object Variable);
        bool Remove(object Value);
    }
}
