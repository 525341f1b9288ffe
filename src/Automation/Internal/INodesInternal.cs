/*
 * Node collection whose Add, InsertAfter and Item calls return untyped objects, while Remove
 * returns a bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface INodesInternal
    {
        object Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        object InsertAfter(int Index);
        object Item(int Index);
        bool Remove(object variable);
    }
}
