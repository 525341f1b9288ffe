using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XSignalGroupsInternal
    {
        object Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(int index);
        object ItemById(int id);
        bool Remove(object value);
    }
}
