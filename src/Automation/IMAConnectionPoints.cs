/*
 * COM-visible connection point collection: Count, enumeration and untyped Item lookup returning
 * object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAConnectionPoints
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object Variable);
    }
}
