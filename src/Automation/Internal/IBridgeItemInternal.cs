/*
 * Bridge item with settable height and margin.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBridgeItemInternal
    {
        double Height { get; set; }
        double Margin { get; set; }
    }
}
