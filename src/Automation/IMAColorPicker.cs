/*
 * COM-visible color with settable Alpha, Red, Green and Blue ints and a settable Hex string.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAColorPicker
    {
        int Alpha { get; set; }
        int Blue { get; set; }
        int Green { get; set; }
        string Hex { get; set; }
        int Red { get; set; }
    }
}
