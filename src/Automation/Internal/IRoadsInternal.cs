using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadsInternal
    {
        IRoadInternal Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        IRoadInternal Item(object Variable);
        bool Remove(object Value);
    }
}
