/*
 * COM-visible border collection: Count, enumeration and Item lookup by an untyped key, returning
 * object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABorders
    {
        int Count { get; }
        object Item(Object Variable);
        IEnumerator GetEnumerator();
    }
}
