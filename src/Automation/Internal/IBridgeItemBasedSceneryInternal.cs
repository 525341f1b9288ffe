/*
 * Scenery that exposes a get-only bridge item.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBridgeItemBasedSceneryInternal
    {
        IBridgeItemInternal Bridge { get; }
    }
}
