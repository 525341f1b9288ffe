/*
 * Junction shape position with settable X, Y, RelativeX and RelativeY.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionShapePositionInternal
    {
        double RelativeX { get; set; }
        double RelativeY { get; set; }
        double X { get; set; }
        double Y { get; set; }
    }
}
