/*
 * COM-visible V2X settings of a junction: an Enabled flag, a settable LaneWidth and a traffic
 * light controller sub-object.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionV2XProperties
    {
        bool Enabled { get; set; }
        double LaneWidth { get; set; }
        IMAV2XTrafficLightController TrafficLightController { get; }
        bool AddAlias(string PropertyName);
    }
}
