using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IEnvironmentObjectsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(int Index);
        bool Remove(object TrafficObject);
    }
}
