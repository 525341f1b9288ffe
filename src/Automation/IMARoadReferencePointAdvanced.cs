/*
 * Advanced reference point with absolute coordinates and angles, relative angles, an
 * absolute-coordinates switch, and S, D and Z. Every property is settable.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadReferencePointAdvanced
    {
        double AbsoluteX { get; set; }
        double AbsoluteY { get; set; }
        double AbsoluteZ { get; set; }
        double AngleX { get; set; }
        double AngleY { get; set; }
        double AngleZ { get; set; }
        double D { get; set; }
        bool EnableAbsoluteCoordinates { get; set; }
        double RelativeAngleX { get; set; }
        double RelativeAngleY { get; set; }
        double RelativeAngleZ { get; set; }
        double S { get; set; }
        double Z { get; set; }
        /// <summary>
        /// Boolean and String are the same types as bool and string used elsewhere, so the
        /// signature matches its sibling interfaces.
        /// </summary>
        Boolean AddAlias(String PropertyName);
    }
}
