/*
 * Position marker collection that works only with object: Item, Add and Remove each take or return
 * object, with a count and enumeration.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAPositionMarkers
    {
        object Item(object Variable);
        int Count { get; }
        IEnumerator GetEnumerator();
        object Add();
        bool Remove(object Variable);
    }
}
