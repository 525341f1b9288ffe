/*
 * Junction collection; Add takes the number of connections and returns the typed junction, and
 * Remove returns bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionsInternal
    {
        IJunctionInternal Add(int Connections);
        int Count { get; }
        IEnumerator GetEnumerator();
        IJunctionInternal Item(object variable);
        bool Remove(object Value);
    }
}
