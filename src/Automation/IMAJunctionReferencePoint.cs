using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionReferencePoint
    {
        double AngleX { get; set; }
        double AngleY { get; set; }
        double Z { get; set; }
        bool AddAlias(string PropertyName);
    }
}
