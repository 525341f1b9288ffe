/*
 * Two-color line: each color has its own picker and settable length, on top of base and
 * width-based line members.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBicolorLineInternal : IBaseLineInternal, IWidthBasedLineInternal
    {
        IColorPickerInternal FirstLineColor { get; }
        double FirstLineLength { get; set; }
        IColorPickerInternal SecondLineColor { get; }
        double SecondLineLength { get; set; }
    }
}
