using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ITableInternal
    {
        bool SetConstantValue(double Value);
        bool SetTable(object VectorS, object VectorD, object Values);
        double[,] Values { get; }
        double[] VectorD { get; }
        double[] VectorS { get; }
    }
}
