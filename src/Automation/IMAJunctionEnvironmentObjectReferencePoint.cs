/*
 * COM-visible pose of a junction object: X, Y, Z and three angles, each also settable in a
 * relative form through RelativeX to RelativeAngleZ, plus AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionEnvironmentObjectReferencePoint
    {
        double X { get; set; }
        double Y { get; set; }
        double Z { get; set; }
        double AngleX { get; set; }
        double AngleY { get; set; }
        double AngleZ { get; set; }
        double RelativeAngleX { get; set; }
        double RelativeAngleY { get; set; }
        double RelativeAngleZ { get; set; }
        double RelativeX { get; set; }
        double RelativeY { get; set; }
        double RelativeZ { get; set; }
        bool AddAlias(string PropertyName);
    }
}
