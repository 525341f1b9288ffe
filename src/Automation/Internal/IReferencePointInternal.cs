using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointInternal
    {
        double D { get; set; }
        double S { get; set; }
    }
}
