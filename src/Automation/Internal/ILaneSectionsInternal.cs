/*
 * Lane section collection addressed by int index: Add, InsertAfter a given index, Item, and Remove
 * returning bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILaneSectionsInternal
    {
        ILaneSectionInternal Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        ILaneSectionInternal InsertAfter(int Index);
        ILaneSectionInternal Item(int index);
        bool Remove(int Index);
    }
}
