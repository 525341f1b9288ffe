using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionEnvironmentObjectInternal
    {
        IJunctionReferencePointEnvironmentObjectInternal Position { get; }
    }
}
