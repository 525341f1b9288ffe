/*
 * Line whose color is edited through one color picker.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IColorBasedLineInternal
    {
        IColorPickerInternal LineColor { get; }
    }
}
