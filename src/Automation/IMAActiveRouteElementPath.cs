using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAActiveRouteElementPath
    {
        IMARouteElementPath ActiveElement { get; }
        IMARouteElementPaths AvailableElements { get; }
        IMARouteElementPath Activate(object Item);
    }
}
