/*
 * Read-only collection of active lines that can be counted, enumerated and looked up by an untyped
 * key.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILinesInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IActiveLineInternal Item(object Variable);
    }
}
