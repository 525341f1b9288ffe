using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IActiveTrafficObjectTypeInternal
    {
        object Activate(string Value);
        object ActiveElement { get; }
        ITrafficObjectTypesInternal AvailableElements { get; }
    }
}
