/*
 * Node collection whose Add, InsertAfter and Item return plain object, so callers cast the result
 * or use late binding to reach node members.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMANodes
    {
        int Count { get; }
        object Add();
        IEnumerator GetEnumerator();
        object InsertAfter(int Index);
        object Item(int Index);
        bool Remove(object Value);
    }
}
