/*
 * Road collection with a count, an Add without arguments, enumeration, and lookup and removal by
 * object key.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoads
    {
        int Count { get; }
        IMARoad Add();
        IEnumerator GetEnumerator();
        IMARoad Item(object Variable);
        bool Remove(object Value);
    }
}
