using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASegments
    {
        int Count { get; }
        IMASegment Add(object Type);
        IEnumerator GetEnumerator();
        IMASegment InsertAfter(int Index, object Type);
        IMASegment Item(int Index);
        bool Remove(object Value);
    }
}
