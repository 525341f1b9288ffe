using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionEnvironmentObjects
    {
        int Count { get; }
        object Add(double X, double Y);
        IEnumerator GetEnumerator();
        object Item(int Index);
        bool Remove(object TrafficObject);
    }
}
