/*
 * Collection contract for IMAJunction objects. It has a count, an Add that takes a number of
 * connections, enumeration, lookup by an object key and a removal that returns a bool.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctions
    {
        int Count { get; }
        IMAJunction Add(int Connections);
        IEnumerator GetEnumerator();
        IMAJunction Item(object Variable);
        bool Remove(object Value);
    }
}
