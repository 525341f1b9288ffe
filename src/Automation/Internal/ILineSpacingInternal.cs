/*
 * Holds the spacing between lines, with settable distance, margin and texture and a read-only
 * color picker; the texture enum comes from the scenario access road interfaces namespace.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILineSpacingInternal
    {
        IColorPickerInternal Color { get; }
        double Distance { get; set; }
        double Margin { get; set; }
        LineSpacingTextureTypes Texture { get; set; }
    }
}
