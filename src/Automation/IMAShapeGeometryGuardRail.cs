/*
 * Guard rail geometry with settable end and start terminals, flip flag, height, offset and
 * interval. Width and geometry type are read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeGeometryGuardRail
    {
        double EndTerminal { get; set; }
        bool FlipOrientation { get; set; }
        double Height { get; set; }
        double InitialOffset { get; set; }
        double Interval { get; set; }
        double StartTerminal { get; set; }
        GeometryTypesInternal Type { get; }
        double Width { get; }
        bool AddAlias(string PropertyName);
    }
}
