/*
 * COM-visible read-only list of traffic object types; Item returns a string by index, not a type
 * object.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATrafficObjectTypes
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        string Item(int Index);
    }
}
