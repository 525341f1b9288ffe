using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneSections
    {
        int Count { get; }
        IMALaneSection Add();
        IEnumerator GetEnumerator();
        IMALaneSection InsertAfter(int Index);
        IMALaneSection Item(int Index);
        bool Remove(int Index);
    }
}
