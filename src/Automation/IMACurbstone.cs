/*
 * COM-visible curbstone with settable Height and Width and a bool-returning AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACurbstone
    {
        double Height { get; set; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
