/*
 * Route collection in which Add takes a route name, and lookup and removal take object keys.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoutes
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IMARoute Add(String Name);
        IMARoute Item(object Variable);
        bool Remove(Object Value);
    }
}
