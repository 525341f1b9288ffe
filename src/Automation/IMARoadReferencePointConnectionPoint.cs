/*
 * Connection point position whose six values, including angle and slopes, are all getter-only;
 * only AddAlias can be called.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadReferencePointConnectionPoint
    {
        double AngleZ { get; }
        double HeightSlope { get; }
        double LateralSlope { get; }
        double X { get; }
        double Y { get; }
        double Z { get; }
        bool AddAlias(string PropertyName);
    }
}
