/*
 * Junction node with settable start and end angles, section type, X and Y, and RelativeX and
 * RelativeY.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionNodeInternal
    {
        double EndAngle { get; set; }
        double RelativeX { get; set; }
        double RelativeY { get; set; }
        JunctionSectionTypesInternal SectionType { get; set; }
        double StartAngle { get; set; }
        double X { get; set; }
        double Y { get; set; }
    }
}
