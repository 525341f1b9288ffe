/*
 * Scenery collection whose Add and InsertAfter take an object-typed kind. Items are indexed by
 * integer and removed by object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASceneries
    {
        int Count { get; }
        IMAScenery Add(object Type);
        IEnumerator GetEnumerator();
        IMAScenery InsertAfter(int Index, object Type);
        IMAScenery Item(int Index);
        bool Remove(object Value);
    }
}
