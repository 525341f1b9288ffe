/*
 * Single settable width, shared by width based lines such as solid lines.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IWidthBasedLineInternal
    {
        double Width { get; set; }
    }
}
