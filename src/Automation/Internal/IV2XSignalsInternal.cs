/*
 * Ordered list of signals that can be appended to, inserted into at an index, indexed and removed
 * from, with untyped results.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XSignalsInternal
    {
        /// <summary>
        /// Without arguments, Add and Insert use a duration of 120 and Green, the phase enum's one
        /// value.
        /// </summary>
        object Add(double duration = 120D, TrafficLightPhaseType phase = TrafficLightPhaseType.Green);
        int Count { get; }
        IEnumerator GetEnumerator();
        object Insert(int index, double duration = 120, TrafficLightPhaseType phase = TrafficLightPhaseType.Green);
        object Item(int index);
        bool Remove(object value);
    }
}
