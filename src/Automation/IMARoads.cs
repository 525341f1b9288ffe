using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoads
    {
        int Count { get; }
        IMARoad Add();
        IEnumerator GetEnumerator();
        IMARoad Item(object Variable);
        bool Remove(object Value);
    }
}
