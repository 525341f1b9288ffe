using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadPositionMarker
    {
        string Description { get; set; }
        int ID { get; set; }
        string Name { get; set; }
        IMARoadReferencePointBasic Position { get; }
        bool AddAlias(string PropertyName);
    }
}
