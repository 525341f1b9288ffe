/*
 * Read-only collection of route element paths, looked up by integer index, with count and
 * enumeration.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARouteElementPaths
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IMARouteElementPath Item(int Index);
    }
}
