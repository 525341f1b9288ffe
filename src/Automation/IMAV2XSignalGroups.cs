using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignalGroups
    {
        int Count { get; }
        object Add();
        IEnumerator GetEnumerator();
        object Item(int index);
        object ItemById(int id);
        bool Remove(object Value);
    }
}
