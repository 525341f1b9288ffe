/*
 * Contract with two settable doubles, S and D, and no other members.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAReferencePoint
    {
        double S { get; set; }
        double D { get; set; }
    }
}
