/*
 * COM-visible junction surface reference point: settable X, Y and AngleZ, plus AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionSurfaceReferencePoint
    {
        double AngleZ { get; set; }
        double X { get; set; }
        double Y { get; set; }
        bool AddAlias(string PropertyName);
    }
}
