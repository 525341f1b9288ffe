/*
 * COM-visible connection point pose: settable X, Y, Z, AngleZ and the height and lateral slopes,
 * without AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionReferencePointConnectionPoint
    {
        double AngleZ { get; set; }
        double HeightSlope { get; set; }
        double LateralSlope { get; set; }
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
    }
}
