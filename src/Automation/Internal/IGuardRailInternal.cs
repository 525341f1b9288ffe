/*
 * Guard rail with a settable height.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IGuardRailInternal
    {
        double Height { get; set; }
    }
}
