/*
 * COM-visible texture surface collection with Count, enumeration, an Add that takes no type
 * argument, lookup by a loosely typed key, and Remove returning bool.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATextureSurfaces
    {
        int Count { get; }
        object Add();
        IEnumerator GetEnumerator();
        object Item(object Variable);
        bool Remove(object Surface);
    }
}
