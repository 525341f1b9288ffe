/*
 * COM-visible ordered signal list: Add creates an entry from a duration and phase, Insert does the
 * same at a given index, and Item, Remove and enumeration work with loosely typed objects.
 */
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignals
    {
        int Count { get; }
        object Add(double Duration, TrafficLightPhaseType Phase);
        IEnumerator GetEnumerator();
        object Insert(int Index, double Duration, TrafficLightPhaseType Phase);
        object Item(int Index);
        bool Remove(object Value);
    }
}
