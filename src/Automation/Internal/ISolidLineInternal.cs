/*
 * Solid line contract that combines base, color based and width based line members and adds none.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISolidLineInternal : IBaseLineInternal, IColorBasedLineInternal, IWidthBasedLineInternal
    {
    }
}
