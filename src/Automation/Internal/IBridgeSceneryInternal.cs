/*
 * Bridge scenery with a single settable height.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBridgeSceneryInternal
    {
        double Height { get; set; }
    }
}
