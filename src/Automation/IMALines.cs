/*
 * Read-only collection of IMAActiveLine items. It offers a count, enumeration and lookup by object
 * key, but no add or remove.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALines
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IMAActiveLine Item(object Variable);
    }
}
