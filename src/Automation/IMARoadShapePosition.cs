/*
 * Shape position with settable D and S values and an alias hook.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadShapePosition
    {
        double D { get; set; }
        double S { get; set; }
        bool AddAlias(string PropertyName);
    }
}
