using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALateralSlopeProfile
    {
        int Count { get; }
        bool ExportProfile(string FilePath);
        IEnumerator GetEnumerator();
        bool ImportProfile(string FilePath);
        IMALateralSlopePoint Insert(double S, double Slope);
        IMALateralSlopePoint Item(object Variable);
        bool ReduceNumberOfPoints(double Tolerance);
        bool Remove(object Value);
    }
}
