/*
 * Dashed line combining base, color, dash and width-based line members, plus a
 * ShowIncompleteLinePart flag.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IDashLineInternal : IBaseLineInternal, IColorBasedLineInternal, IDashBasedLineInternal, IWidthBasedLineInternal
    {
        bool ShowIncompleteLinePart { get; set; }
    }
}
