/*
 * COM-visible junction object collection: Add takes X and Y, and Item takes an int index rather
 * than the untyped key the other collections use.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionEnvironmentObjects
    {
        int Count { get; }
        object Add(double X, double Y);
        IEnumerator GetEnumerator();
        object Item(int Index);
        bool Remove(object TrafficObject);
    }
}
