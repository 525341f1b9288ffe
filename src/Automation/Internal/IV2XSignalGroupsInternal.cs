/*
 * Signal group collection, looked up by integer index or by ID, with untyped Add and Item results.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XSignalGroupsInternal
    {
        object Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(int index);
        object ItemById(int id);
        bool Remove(object value);
    }
}
