/*
 * Lane exposing the line property of its outer line.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILaneInternal
    {
        ILinePropertyInternal OuterLine { get; }
    }
}
