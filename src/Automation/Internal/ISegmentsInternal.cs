/*
 * Ordered segment collection: Add and InsertAfter take an untyped segment type, Item takes an
 * integer index, and Remove takes an untyped value.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISegmentsInternal
    {
        ISegmentInternal Add(object Type);
        int Count { get; }
        IEnumerator GetEnumerator();
        ISegmentInternal InsertAfter(int Index, object Type);
        ISegmentInternal Item(int index);
        bool Remove(object Value);
    }
}
