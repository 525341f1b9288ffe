/*
 * Color editor exposing alpha, red, green and blue as ints alongside a hex string.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IColorPickerInternal
    {
        int Alpha { get; set; }
        int Blue { get; set; }
        int Green { get; set; }
        string Hex { get; set; }
        int Red { get; set; }
    }
}
