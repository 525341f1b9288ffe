/*
 * COM-visible junction shape position: absolute X and Y and relative X and Y, all settable, plus
 * AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionShapePosition
    {
        double RelativeX { get; set; }
        double RelativeY { get; set; }
        double X { get; set; }
        double Y { get; set; }
        bool AddAlias(string PropertyName);
    }
}
