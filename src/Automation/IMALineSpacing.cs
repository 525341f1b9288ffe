/*
 * Spacing between marking lines: a color picker that cannot be replaced, settable distance and
 * margin, a spacing texture type and an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALineSpacing
    {
        IMAColorPicker Color { get; }
        double Distance { get; set; }
        double Margin { get; set; }
        LineSpacingTextureTypes Texture { get; set; }
        bool AddAlias(string PropertyName);
    }
}
