/*
 * COM-visible junction reference point exposing only settable Z, AngleX and AngleY, plus AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionReferencePoint
    {
        double AngleX { get; set; }
        double AngleY { get; set; }
        double Z { get; set; }
        bool AddAlias(string PropertyName);
    }
}
