/*
 * COM-visible junction start parameter: settable X, Y, Z and AngleZ, plus AddAlias returning bool.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionStartParameter
    {
        double AngleZ { get; set; }
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
        bool AddAlias(string PropertyName);
    }
}
