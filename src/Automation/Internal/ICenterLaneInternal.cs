/*
 * Center lane exposing line properties for its left and right lines.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICenterLaneInternal
    {
        ILinePropertyInternal LeftLine { get; }
        ILinePropertyInternal RightLine { get; }
    }
}
