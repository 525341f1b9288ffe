/*
 * COM-visible junction node: absolute X and Y, their relative counterparts, start and end angles
 * and a JunctionSectionTypesInternal section type, all settable.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionNode
    {
        double EndAngle { get; set; }
        double RelativeX { get; set; }
        double RelativeY { get; set; }
        JunctionSectionTypesInternal SectionType { get; set; }
        double StartAngle { get; set; }
        double X { get; set; }
        double Y { get; set; }
        bool AddAlias(string PropertyName);
    }
}
