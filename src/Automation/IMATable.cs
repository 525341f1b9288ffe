using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATable
    {
        double[,] Values { get; }
        double[] VectorD { get; }
        double[] VectorS { get; }
        bool SetConstantValue(double Value);
        bool SetTable(object VectorS, object VectorD, object Values);
    }
}
