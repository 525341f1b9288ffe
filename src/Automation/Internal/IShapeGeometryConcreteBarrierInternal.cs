using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeGeometryConcreteBarrierInternal
    {
        double Height { get; }
        double InitialOffset { get; set; }
        GeometryTypesInternal Type { get; }
        double Width { get; }
    }
}
