/*
 * Shape collection whose Add takes an object-typed kind and whose Import reads from a path. Items
 * are indexed by integer and removed by object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapes
    {
        int Count { get; }
        IMAShape Add(object Type);
        IEnumerator GetEnumerator();
        IMAShape Import(string Path);
        IMAShape Item(int Index);
        bool Remove(object Value);
    }
}
