/*
 * One point of a lateral slope profile, with settable Gradient, LateralSlope and S values and an
 * alias hook.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALateralSlopePoint
    {
        double Gradient { get; set; }
        double LateralSlope { get; set; }
        double S { get; set; }
        bool AddAlias(string PropertyName);
    }
}
