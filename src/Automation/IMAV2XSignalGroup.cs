using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignalGroup
    {
        string Description { get; set; }
        int ID { get; }
        string Name { get; set; }
        IMAV2XSignals Signals { get; }
        bool AddAlias(string PropertyName);
    }
}
