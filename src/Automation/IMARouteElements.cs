/*
 * Read-only collection of route elements, looked up by object key, with count and enumeration.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARouteElements
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IMARouteElement Item(object Variable);
    }
}
