/*
 * COM-visible V2X signal entry: a settable duration and traffic light phase, plus AddAlias taking
 * a property name and returning bool.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignal
    {
        bool AddAlias(string PropertyName);
        double Duration { get; set; }
        TrafficLightPhaseType Phase { get; set; }
    }
}
