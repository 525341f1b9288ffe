using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapes
    {
        int Count { get; }
        IMAShape Add(object Type);
        IEnumerator GetEnumerator();
        IMAShape Import(string Path);
        IMAShape Item(int Index);
        bool Remove(object Value);
    }
}
