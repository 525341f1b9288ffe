using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILanesInternal
    {
        ILaneInternal Add(RoadSideTypes Side);
        int Count { get; }
        IEnumerator GetEnumerator();
        ILaneInternal Item(int index);
        ILaneInternal ItemByLaneIndex(int Index);
        bool Remove(RoadSideTypes Side);
    }
}
