using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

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
