using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoutesInternal
    {
        IRouteInternal Add(string Name);
        int Count { get; }
        IEnumerator GetEnumerator();
        IRouteInternal Item(object Variable);
        bool Remove(object Value);
    }
}
