/*
 * Places a shape on a road through settable S and D.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadShapePositionInternal
    {
        double D { get; set; }
        double S { get; set; }
    }
}
