using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATrafficObjectType
    {
        string Comment { get; }
        string Geometry { get; }
        bool IsDynamic { get; }
        string Name { get; }
        double Orientation { get; }
        string RelativePath { get; }
        int TypeId { get; }
    }
}
