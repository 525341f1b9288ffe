/*
 * Ordered scenery collection: Add and InsertAfter take an untyped scenery type, Item takes an
 * integer index, and Remove takes an untyped value.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISceneriesInternal
    {
        ISceneryInternal Add(object Type);
        int Count { get; }
        IEnumerator GetEnumerator();
        ISceneryInternal InsertAfter(int Index, object Type);
        ISceneryInternal Item(int index);
        bool Remove(object Value);
    }
}
