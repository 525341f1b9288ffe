/*
 * Index-based collection of lane sections. It can append a section, insert one after a given
 * index, look one up and remove one by integer, count them and enumerate them.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneSections
    {
        int Count { get; }
        IMALaneSection Add();
        IEnumerator GetEnumerator();
        IMALaneSection InsertAfter(int Index);
        IMALaneSection Item(int Index);
        bool Remove(int Index);
    }
}
