/*
 * COM-visible start parameter: TangentAngle, X and Y are settable, while LateralSlopeAngle and Z
 * are get-only; AddAlias takes a property name and returns a bool.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAStartParameter
    {
        double LateralSlopeAngle { get; }
        double TangentAngle { get; set; }
        double X { get; set; }
        double Y { get; set; }
        double Z { get; }
        bool AddAlias(string PropertyName);
    }
}
