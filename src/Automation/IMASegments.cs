/*
 * Segment collection whose Add and InsertAfter take an object-typed kind. Items are indexed by
 * integer and removed by object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASegments
    {
        int Count { get; }
        IMASegment Add(object Type);
        IEnumerator GetEnumerator();
        IMASegment InsertAfter(int Index, object Type);
        IMASegment Item(int Index);
        bool Remove(object Value);
    }
}
