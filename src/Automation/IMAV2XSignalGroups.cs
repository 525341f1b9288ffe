/*
 * COM-visible collection of signal groups, looked up either by position through Item or by id
 * through ItemById; Add takes no arguments and results are loosely typed.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignalGroups
    {
        int Count { get; }
        object Add();
        IEnumerator GetEnumerator();
        object Item(int index);
        object ItemById(int id);
        bool Remove(object Value);
    }
}
