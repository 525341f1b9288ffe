/*
 * COM-visible bridge settings with settable Height and Margin and a bool-returning AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABridgeItem
    {
        double Height { get; set; }
        double Margin { get; set; }
        bool AddAlias(String PropertyName);
    }
}
